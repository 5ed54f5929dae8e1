// Stand-in for the engine's UnityEngine.GameObject: name, tag, active state, components, messages,
// the old component shortcuts and the Find helpers over the live objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keptOnLoad;
		internal bool isAsset;
		Transform theTransform;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, World.creatingAsset) { }
		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			theTransform = new Transform();
			Attach(theTransform);
			World.Register(this);
		}

		public Transform transform => theTransform;
		internal void SetTransform(Transform t) => theTransform = t;
		public GameObject gameObject => this;

		internal void Attach(Component c)
		{
			c.go = this;
			if (c is Transform t)
			{
				if (theTransform != null && theTransform != t)
				{
					// A RectTransform takes the place of the plain Transform, keeping parent and children.
					t.CopyPlacement(theTransform);
					components[components.IndexOf(theTransform)] = t;
					theTransform.destroyed = true;
					theTransform = t;
					return;
				}
				theTransform = t;
			}
			components.Add(c);
		}

		public bool activeSelf => activeSelfFlag;
		public bool activeInHierarchy => activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			World.ActiveChanged(this, was);
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform child in transform.ChildrenList()) child.gameObject.SetActiveRecursively(state);
			SetActive(state);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			World.ComponentAdded(c);
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(string className) => AddComponent(World.FindType(className));

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(string type) { Type t = World.FindType(type); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) => components.FindAll(c => type.IsInstanceOfType(c) && !c.destroyed).ToArray();
		public T[] GetComponents<T>() => Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in transform.ChildrenList())
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, includeInactive, found);
			return found.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive) => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c);
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		void Collect(Type type, bool includeInactive, List<Component> found)
		{
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.ChildrenList()) child.gameObject.Collect(type, includeInactive, found);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options) => Messages.Send(this, methodName, value, true, options);
		public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName) => Messages.Send(this, methodName, null, false, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => Messages.Send(this, methodName, null, false, options);


		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				GameObject root = Find(path.Substring(0, slash));
				Transform t = root == null ? null : root.transform.Find(path.Substring(slash + 1));
				return t == null ? null : t.gameObject;
			}
			foreach (GameObject go in World.LiveObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		// The old API's shortcuts to the first component of each kind.
		public Renderer renderer => GetComponent<Renderer>();
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();
		public GUIText guiText => GetComponent<GUIText>();
		public Animation animation => GetComponent<Animation>();
		public ParticleEmitter particleEmitter => GetComponent<ParticleEmitter>();
	}
}
