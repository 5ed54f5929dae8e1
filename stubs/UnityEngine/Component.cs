// Stand-in for the engine's UnityEngine.Component, Behaviour and MonoBehaviour: the component side of
// the object model, coroutines and Invoke.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		internal bool awoken, started;

		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go != null ? go.name : base.name; set { if (go != null) go.name = value; else base.name = value; } }
		/// <summary>The old API's shortcut to the object's active state.</summary>
		public bool active { get => go.active; set => go.active = value; }

		public Component GetComponent(Type type) => go.GetComponent(type);
		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(string type) => go.GetComponent(type);
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, options);

		public Renderer renderer => go.renderer;
		public AudioSource audio => go.audio;
		public Collider collider => go.collider;
		public Rigidbody rigidbody => go.rigidbody;
		public GUIText guiText => go.guiText;
		public Animation animation => go.animation;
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

		public Coroutine StartCoroutine(IEnumerator routine) => World.StartCoroutine(this, routine);
		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		public void Invoke(string methodName, float time) => World.AddInvoke(this, methodName, time, -1f);
		public void InvokeRepeating(string methodName, float time, float repeatRate) => World.AddInvoke(this, methodName, time, repeatRate);
		public void CancelInvoke() => World.CancelInvoke(this, null);
		public void CancelInvoke(string methodName) => World.CancelInvoke(this, methodName);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine; a coroutine that yields it waits until it is done.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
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
	}
}
