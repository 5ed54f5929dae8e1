// Not an engine API: the host's side of the engine stand-in, used only by the example and the tests to
// do what the engine does: run frames, give input, make assets outside the scene, send the physics
// messages, set the launch intent and reset the world between runs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>The default frame: 1/32 s, which adds up exactly in binary floats.</summary>
		public const float FrameTime = 1f / 32f;

		/// <summary>Clears every object, the time, the input, the saved preferences and the logs.</summary>
		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			Application.Reset();
			PlayerPrefs.DeleteAll();
			Debug.lines.Clear();
			AudioListener.volume = 1f;
			AndroidJavaClass.intentAction = null;
			AndroidJavaClass.intentData = null;
			AndroidJavaClass.openUdidSynced = false;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
			Screen.autorotateToPortrait = Screen.autorotateToPortraitUpsideDown = Screen.autorotateToLandscapeLeft = Screen.autorotateToLandscapeRight = true;
			TouchScreenKeyboard.autorotateToPortrait = TouchScreenKeyboard.autorotateToPortraitUpsideDown = true;
			TouchScreenKeyboard.autorotateToLandscapeLeft = TouchScreenKeyboard.autorotateToLandscapeRight = true;
			// The service stand-ins' recorded calls, test switches and event handlers.
			Prime31.GoogleIAB.Reset();
			Prime31.AmazonIAP.Reset();
			Prime31.FacebookAndroid.Reset();
			Prime31.EtceteraAndroid.Reset();
			Prime31.FlurryAnalytics.Reset();
			PlayGameServices.Reset();
			VungleAndroid.Reset();
			Heyzap.HZInterstitialAd.Reset();
			OpenUDID.Reset();
		}

		/// <summary>The levels of the build, in order: Application.loadedLevel is a level's place in this list.</summary>
		public static void Levels(params string[] names) => Application.SetLevels(names);

		/// <summary>Runs one frame: Start, Update, Invoke, coroutines, LateUpdate, then the destroy queue.</summary>
		public static void Step(float dt = FrameTime) => World.Frame(dt);

		public static void Steps(int frames, float dt = FrameTime)
		{
			for (int i = 0; i < frames; i++) World.Frame(dt);
		}

		/// <summary>Runs frames for the given simulated time.</summary>
		public static void Run(float seconds, float dt = FrameTime)
		{
			float end = Time.time + seconds - 1e-4f;
			while (Time.time < end) World.Frame(dt);
		}

		/// <summary>Runs frames until the condition holds; waits a little real time between frames so that
		/// HTTP requests can finish. Returns whether the condition came true.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 3000, float dt = FrameTime)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				World.Frame(dt);
				if (i > 10) System.Threading.Thread.Sleep(2);
			}
			return condition();
		}

		// ---- input, for the next frame ----

		public static void Touch(Vector2 position, TouchPhase phase, Vector2 delta = default, int fingerId = 0) =>
			Input.pendingTouches = new[] { new Touch { fingerId = fingerId, position = position, phase = phase, deltaPosition = delta, deltaTime = FrameTime } };

		/// <summary>A finger down at the point in one frame and lifted in the next.</summary>
		public static void Tap(Vector2 position)
		{
			Touch(position, TouchPhase.Began);
			Step();
			Touch(position, TouchPhase.Ended);
			Step();
		}

		/// <summary>A finger put down at from, moved to to over the given frames, then lifted.</summary>
		public static void Drag(Vector2 from, Vector2 to, int frames = 10)
		{
			Touch(from, TouchPhase.Began);
			Step();
			Vector2 last = from;
			for (int i = 1; i <= frames; i++)
			{
				Vector2 p = Vector2.Lerp(from, to, (float)i / frames);
				Touch(p, TouchPhase.Moved, p - last);
				Step();
				last = p;
			}
			Touch(to, TouchPhase.Ended);
			Step();
		}

		public static void Key(KeyCode key) => Input.pendingKeys.Add(key);
		public static void Acceleration(Vector3 value) => Input.acceleration = value;

		// ---- assets: outside the scene, no messages, not found by Find ----

		public static GameObject Prefab(string name, params Type[] components)
		{
			World.creatingAsset = true;
			try
			{
				GameObject go = new GameObject(name);
				foreach (Type t in components) go.AddComponent(t);
				return go;
			}
			finally { World.creatingAsset = false; }
		}

		/// <summary>Adds a child object to a prefab (or to a live object).</summary>
		public static GameObject Child(GameObject parent, string name, params Type[] components)
		{
			World.creatingAsset = parent.isAsset;
			try
			{
				GameObject go = new GameObject(name);
				go.transform.SetParent(parent.transform, false);
				foreach (Type t in components) go.AddComponent(t);
				return go;
			}
			finally { World.creatingAsset = false; }
		}

		public static TextAsset Text(string name, string text) => new TextAsset(text) { name = name };

		// ---- physics, as the physics engine would report it ----

		/// <summary>Sends OnCollisionEnter (or another collision message) to both objects, each with a Collision
		/// that names the other; a separation (OnCollisionExit) carries no contact points.</summary>
		public static void Collide(GameObject a, GameObject b, string message = "OnCollisionEnter")
		{
			bool touching = message != "OnCollisionExit";
			Messages.Send(a, message, new Collision(b, a, touching), true, SendMessageOptions.DontRequireReceiver);
			Messages.Send(b, message, new Collision(a, b, touching), true, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Sends OnTriggerEnter (or another trigger message) to the object with the other collider.</summary>
		public static void Trigger(GameObject obj, Collider other, string message = "OnTriggerEnter") =>
			Messages.Send(obj, message, other, true, SendMessageOptions.DontRequireReceiver);

		// ---- the device ----

		/// <summary>The launch intent that UnityPlayer.currentActivity.getIntent() gives.</summary>
		public static void SetIntent(string action, string data)
		{
			AndroidJavaClass.intentAction = action;
			AndroidJavaClass.intentData = data;
		}

		public static List<GameObject> Objects() => World.LiveObjects();
	}
}
