// Stand-in for the engine's UnityEngine.Input on a touch device: touches, keys and the accelerometer, as
// the host sets them for the next frame. There is no mouse.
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
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] pendingTouches = new Touch[0];
		internal static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static Touch[] frameTouches = new Touch[0];
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);

		public static int touchCount => frameTouches.Length;
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static Touch GetTouch(int index) => frameTouches[index];

		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
		/// <summary>No mouse on the device: "Fire1" is never pressed.</summary>
		public static bool GetButtonDown(string name) => false;
		public static bool GetButtonUp(string name) => false;
		/// <summary>No keyboard or joystick on the device: the axes rest at 0.</summary>
		public static float GetAxis(string name) => 0f;

		internal static void BeginFrame()
		{
			frameTouches = pendingTouches;
			pendingTouches = new Touch[0];
			keysDown.Clear();
			keysDown.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			pendingTouches = frameTouches = new Touch[0];
			pendingKeys.Clear();
			keysDown.Clear();
			acceleration = new Vector3(0, 0, -1);
		}
	}
}
