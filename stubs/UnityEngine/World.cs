// Part of the engine stand-in: the live objects, the frame loop (Start, Update, coroutines, Invoke,
// LateUpdate, the destroy queue), the lifecycle messages, level loading and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class World
	{
		internal static bool creatingAsset;
		static List<GameObject> objects = new List<GameObject>();
		static List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<Invocation> invokes = new List<Invocation>();
		internal static int frame;

		class Invocation { public MonoBehaviour owner; public string method; public float at; public float rate; }

		/// <summary>Destroys every object as quitting the game does (OnDisable, OnDestroy), then clears the world.</summary>
		internal static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || go.transform.parent != null) continue;
				try { DestroyNow(go); } catch (Exception e) { Debug.LogException(e); }
			}
			foreach (GameObject go in objects.ToArray()) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects = new List<GameObject>();
			destroyQueue = new List<(Object, float)>();
			coroutines = new List<Coroutine>();
			invokes = new List<Invocation>();
			creatingAsset = false;
			frame = 0;
		}

		internal static void Register(GameObject go) { if (!go.isAsset) objects.Add(go); }
		internal static List<GameObject> LiveObjects() => objects.FindAll(o => !o.destroyed);

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type FindType(string name)
		{
			if (typeCache.TryGetValue(name, out Type found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return typeCache[name] = t;
			}
			return null;
		}

		// ---- lifecycle ----

		static bool Live(Component c) => c.go != null && !c.go.isAsset && !c.destroyed && !c.go.destroyed;

		internal static void ComponentAdded(Component c)
		{
			if (Live(c) && c.go.activeInHierarchy) Wake(c);
		}

		static void Wake(Component c)
		{
			if (c.awoken || !Live(c)) return;
			c.awoken = true;
			Messages.Call(c, "Awake", null, false);
			if (!c.destroyed && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Messages.Call(c, "OnEnable", null, false);
		}

		/// <summary>Awake (and OnEnable) for every component of a hierarchy that has just come alive.</summary>
		internal static void WakeHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Wake(c);
			foreach (Transform child in go.transform.ChildrenList()) WakeHierarchy(child.gameObject);
		}

		internal static void ActiveChanged(GameObject go, bool wasActive)
		{
			if (go.isAsset || go.destroyed) return;
			bool now = go.activeInHierarchy;
			if (now == wasActive) return;
			if (now) EnableHierarchy(go); else DisableHierarchy(go);
		}

		static void EnableHierarchy(GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (!c.awoken) Wake(c);
				else if (c is Behaviour b && b.enabled) Messages.Call(c, "OnEnable", null, false);
			}
			foreach (Transform child in go.transform.ChildrenList()) EnableHierarchy(child.gameObject);
		}

		static void DisableHierarchy(GameObject go)
		{
			if (!go.activeSelfFlag && go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken && c is Behaviour b && b.enabled) Messages.Call(c, "OnDisable", null, false);
				if (c is MonoBehaviour mb) StopCoroutines(mb);
			}
			foreach (Transform child in go.transform.ChildrenList())
				if (child.gameObject.activeSelfFlag) DisableHierarchy(child.gameObject);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (!Live(b) || !b.go.activeInHierarchy) return;
			if (!b.awoken) { Wake(b); return; }
			Messages.Call(b, b.enabled ? "OnEnable" : "OnDisable", null, false);
		}

		// ---- destruction ----

		internal static void QueueDestroy(Object obj, float at)
		{
			if (!destroyQueue.Exists(d => ReferenceEquals(d.obj, obj))) destroyQueue.Add((obj, at));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.ChildrenList()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.transform.DetachFromParent();
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				if (c is Transform) { DestroyNow(c.go); return; }
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else obj.OnDestroyed();
		}

		static void DestroyComponent(Component c)
		{
			if (c.destroyed) return;
			bool live = Live(c);
			if (live && c.awoken && c is Behaviour b && b.enabled && c.go.activeInHierarchy) Messages.Call(c, "OnDisable", null, false);
			if (live && c.awoken) Messages.Call(c, "OnDestroy", null, false);
			if (c is MonoBehaviour mb) { StopCoroutines(mb); invokes.RemoveAll(i => i.owner == mb); }
			c.OnDestroyed();
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new ArgumentNullException(nameof(routine));
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (owner.go == null || !owner.go.activeInHierarchy || owner.go.isAsset)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				co.done = true;
				return co;
			}
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (co.owner == owner) { co.done = true; coroutines.Remove(co); }
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waitingFor)
			{
				case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-6f;
				case Coroutine child: return child.done && frame > co.waitFrame;
				case WWW www: return www.isDone;
				case AsyncOperation op: return op.isDone;
				default: return frame > co.waitFrame;
			}
		}

		static void Advance(Coroutine co)
		{
			if (co.done) return;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch { Finish(co); throw; }
			if (!more || co.done) { Finish(co); return; }
			object current = co.routine.Current;
			co.waitFrame = frame;
			if (current is IEnumerator nested) current = StartCoroutine(co.owner, nested);
			if (current is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
			co.waitingFor = current;
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.waitingFor is WaitForEndOfFrame) continue;
				if (co.owner.destroyed || co.owner.go == null || !co.owner.go.activeInHierarchy) { Finish(co); continue; }
				if (co.waitFrame < frame && Ready(co)) Advance(co);
			}
		}

		static void RunEndOfFrameCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
				if (!co.done && co.waitingFor is WaitForEndOfFrame && co.waitFrame < frame) Advance(co);
		}

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate) =>
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + delay, rate = rate });
		internal static void CancelInvoke(MonoBehaviour owner, string method) =>
			invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv) || Time.time < inv.at - 1e-6f) continue;
				if (inv.rate >= 0) inv.at += Math.Max(inv.rate, 1e-4f); else invokes.Remove(inv);
				if (!inv.owner.destroyed && inv.owner.go.activeInHierarchy) Messages.Call(inv.owner, inv.method, null, false);
			}
		}

		// ---- the frame ----

		static IEnumerable<Behaviour> Running()
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour b && b.enabled && !b.destroyed && b.awoken && b.go.activeInHierarchy) yield return b;
			}
		}

		internal static void Frame(float dt)
		{
			frame++;
			Time.Advance(dt);
			Input.BeginFrame();
			foreach (Behaviour b in Running())
				if (!b.started) { b.started = true; Messages.Call(b, "Start", null, false); }
			// FixedUpdate runs exactly once per frame here, right after Start, whatever dt is.
			// Unity runs it on a fixed timestep (0.02 seconds by default), so a long frame gets
			// several calls and a short one may get none.
			foreach (Behaviour b in Running())
				if (b.started) Messages.Call(b, "FixedUpdate", null, false);
			foreach (Behaviour b in Running())
				if (b.started) Messages.Call(b, "Update", null, false);
			RunInvokes();
			RunCoroutines();
			foreach (Behaviour b in Running())
				if (b.started) Messages.Call(b, "LateUpdate", null, false);
			RunEndOfFrameCoroutines();
			foreach (var d in destroyQueue.ToArray())
				if (Time.time >= d.at - 1e-6f) { destroyQueue.Remove(d); DestroyNow(d.obj); }
		}

		/// <summary>What a level load does here: every object not kept is destroyed, then OnLevelWasLoaded is sent.</summary>
		internal static void LoadLevel(int index)
		{
			// No scene content is built here. A load only destroys every object whose root is not
			// kept, then sends OnLevelWasLoaded to what is left, whereas Unity also creates the
			// new level's objects.
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && !go.transform.root.gameObject.keptOnLoad) DestroyNow(go);
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) Messages.Call(c, "OnLevelWasLoaded", index, true);
		}

		internal static void SendToAll(string message, object value, bool hasValue)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) Messages.Call(c, message, value, hasValue);
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.go;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(source, map);
			clone.name = source.name + "(Clone)";
			clone.keptOnLoad = false;
			foreach (var pair in map) if (pair.Value is Component c) Repoint(c, (Component)pair.Key, map);
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			WakeHierarchy(clone);
			return map[original];
		}

		static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name, false);
			map[source] = copy;
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				if (c.destroyed) continue;
				Component cc = c is MonoBehaviour ? (Component)Activator.CreateInstance(c.GetType(), true) : (Component)c.ShallowCopy();
				cc.awoken = cc.started = false;
				cc.go = copy;
				copy.components.Add(cc);
				if (cc is Transform t) { t.ResetHierarchy(); copy.SetTransform(t); }
				map[c] = cc;
			}
			foreach (Transform child in source.transform.ChildrenList())
			{
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParentRaw(copy.transform);
			}
			return copy;
		}

		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Copies a script's fields; references into the copied hierarchy point at the copies.</summary>
		static void Repoint(Component copy, Component source, Dictionary<Object, Object> map)
		{
			bool script = copy is MonoBehaviour;
			for (Type t = copy.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				if (!script) return;
				foreach (FieldInfo f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly || f.IsLiteral) continue;
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					f.SetValue(copy, MapValue(f.GetValue(source), map));
				}
			}
		}

		static object MapValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			// Arrays with a primitive element type, such as int[] or float[], fall through to the
			// end and are returned as they are. The clone and the original then share one array,
			// and a write through either shows in both; Unity's Instantiate gives the clone its
			// own copy.
			if (value is Array arr && arr.GetType().GetElementType() is Type et && !et.IsPrimitive)
			{
				Array copy = Array.CreateInstance(et, arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(MapValue(arr.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(MapValue(item, map));
				return copy;
			}
			// Any other reference value is shared with the original. That covers an instance of a
			// [Serializable] class, which Unity's Instantiate copies into a new instance for the
			// clone. It also covers a Dictionary, which Unity does not serialize and so leaves at
			// the clone's own initial value.
			return value;
		}
	}
}
