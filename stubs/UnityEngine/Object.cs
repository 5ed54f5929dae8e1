// Stand-in for the engine's UnityEngine.Object: identity, the "destroyed compares equal to null" rule,
// Destroy at the end of the frame, DontDestroyOnLoad, Instantiate (a copy of a whole hierarchy) and the
// Find helpers over the live objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId = 1;
		readonly int instanceId = nextId++;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get => objectName; set => objectName = value; }
		public int GetInstanceID() => instanceId;
		/// <summary>
		/// Gives the short type name, as "Cube (GameObject)", where Unity prints the full name, as
		/// "Cube (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() => name + " (" + GetType().Name + ")";
		public override int GetHashCode() => instanceId;
		public override bool Equals(object o) => o is Object other ? this == other : o == null && destroyed;

		static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.destroyed;

		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			if (ReferenceEquals(b, null)) return !Alive(a);
			if (ReferenceEquals(a, null)) return !Alive(b);
			return false;
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);

		/// <summary>Marks the object for destruction at the end of the frame (or after t seconds).</summary>
		public static void Destroy(Object obj, float t) { if (Alive(obj)) World.QueueDestroy(obj, Time.time + t); }
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) World.DestroyNow(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// A child's whole root is kept here, while Unity keeps only root objects and logs a
			// warning for a child.
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		internal virtual void OnDestroyed() { destroyed = true; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => World.Instantiate(original, position, rotation);
		public static T Instantiate<T>(T original) where T : Object => (T)World.Instantiate(original, null, null);
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)World.Instantiate(original, position, rotation);

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in FindObjectsOfType(type)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in World.LiveObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c) && Alive(c)) found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);

		/// <summary>A shallow copy, for the engine's own components when a hierarchy is copied.</summary>
		internal Object ShallowCopy()
		{
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			typeof(Object).GetField("instanceId", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(copy, nextId++);
			return copy;
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Unity's attribute also takes two or three types (m_Type1, m_Type2), but this one takes a
		/// single type.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
