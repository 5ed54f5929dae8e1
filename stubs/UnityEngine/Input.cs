// Stand-in for the engine's UnityEngine.Input on a touch device: touches, mouse, keys and the
// accelerometer, as the host sets them for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] pendingTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		internal static bool pendingMouseDown, pendingMouseUp, mouseHeld;
		static Touch[] frameTouches = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);
		public static bool multiTouchEnabled { get; set; } = true;
		public static bool anyKeyDown => keysDown.Count > 0 || mouseDown;

		public static int touchCount => frameTouches.Length;
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static Touch GetTouch(int index) => frameTouches[index];

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && keysDown.Contains(k);
		public static bool GetKey(KeyCode key) => keysDown.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
		public static bool GetMouseButton(int button) => button == 0 && (mouseHeld || mouseDown);
		public static bool GetButtonDown(string name) => name == "Fire1" && mouseDown;
		public static bool GetButtonUp(string name) => name == "Fire1" && mouseUp;
		public static bool GetButton(string name) => name == "Fire1" && (mouseHeld || mouseDown);
		/// <summary>No keyboard or joystick on the device: the axes rest at 0.</summary>
		public static float GetAxis(string name) => 0f;

		internal static void BeginFrame()
		{
			frameTouches = pendingTouches;
			pendingTouches = new Touch[0];
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
			mouseDown = pendingMouseDown;
			mouseUp = pendingMouseUp;
			pendingMouseDown = pendingMouseUp = false;
		}

		internal static void Reset()
		{
			pendingTouches = frameTouches = new Touch[0];
			pendingKeys.Clear();
			keysDown.Clear();
			pendingMouseDown = pendingMouseUp = mouseHeld = mouseDown = mouseUp = false;
			mousePosition = Vector3.zero;
			acceleration = new Vector3(0, 0, -1);
		}
	}
}
