// Stand-in for the engine's UnityEngine.Component, Behaviour and MonoBehaviour: the component side of
// the object model, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		public string tag { get => go.tag; set => go.tag = value; }
		public bool CompareTag(string t) => go.tag == t;
		/// <summary>The old API's shortcut to the object's active state.</summary>
		public bool active { get => go.active; set => go.active = value; }

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public Component[] GetComponents(Type type) => go.GetComponents(type);
		public T[] GetComponents<T>() => go.GetComponents<T>();
		public Component GetComponentInChildren(Type type) => go.GetComponentInChildren(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public Component[] GetComponentsInChildren(Type type) => go.GetComponentsInChildren(type);
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) => go.GetComponentsInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, object value, SendMessageOptions options) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, object value) => go.SendMessage(methodName, value);
		public void SendMessage(string methodName) => go.SendMessage(methodName);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) => go.BroadcastMessage(methodName, value, options);
		public void BroadcastMessage(string methodName, object value) => go.BroadcastMessage(methodName, value);
		public void BroadcastMessage(string methodName) => go.BroadcastMessage(methodName);
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) => go.SendMessageUpwards(methodName, value, options);
		public void SendMessageUpwards(string methodName) => go.SendMessageUpwards(methodName);

		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public Camera camera => go.camera;
		public GUITexture guiTexture => go.guiTexture;
		public GUIText guiText => go.guiText;
		public Animation animation => go.animation;
		public ParticleSystem particleSystem => go.particleSystem;
		public ParticleEmitter particleEmitter => go.particleEmitter;
		public Light light => go.light;
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get => isEnabled;
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				World.EnabledChanged(this);
			}
		}
		public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout = true;

		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine, null);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
		public Coroutine StartCoroutine(string methodName, object value)
		{
			object result = Messages.Invoke(this, methodName, value, value != null);
			return result is IEnumerator e ? World.StartCoroutine(this, e, methodName) : null;
		}
		public void StopCoroutine(string methodName) => World.StopCoroutines(this, c => c.methodName == methodName);
		public void StopCoroutine(IEnumerator routine) => World.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => World.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => World.StopCoroutines(this, c => true);

		public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => World.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => World.CancelInvoke(this, methodName);
		public bool IsInvoking(string methodName) => World.IsInvoking(this, methodName);
		public bool IsInvoking() => World.IsInvoking(this, null);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }

	/// <summary>A running coroutine; a coroutine that yields it waits until it is done.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool done;
		internal object waitingFor;
		internal float resumeAt;
		internal int waitFrame;
		internal Coroutine() { }
	}

	/// <summary>An asynchronous operation that a coroutine can wait on.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal bool finished;
		public bool isDone => finished;
		public float progress => finished ? 1f : 0f;
		public bool allowSceneActivation = true;
		public int priority;
	}
}
