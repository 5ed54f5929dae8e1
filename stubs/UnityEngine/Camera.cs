// Stand-in for the engine's UnityEngine.Camera and UnityEngine.Screen: orthographic and perspective
// projection between screen, viewport and world points, and the rays used for picking. Nothing is drawn.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public TransparencySortMode transparencySortMode;
		/// <summary>The viewport rectangle, in 0..1 of the screen.</summary>
		public Rect rect = new Rect(0, 0, 1, 1);
		float? aspectSet;

		public float aspect { get => aspectSet ?? (pixelHeight == 0 ? 1f : (float)pixelWidth / pixelHeight); set => aspectSet = value; }
		public void ResetAspect() => aspectSet = null;
		public Rect pixelRect
		{
			get => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
			set => rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height);
		}
		public int pixelWidth => (int)pixelRect.width;
		public int pixelHeight => (int)pixelRect.height;

		/// <summary>The first enabled camera tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in World.LiveObjects())
					if (go.tag == "MainCamera" && go.activeInHierarchy)
						foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
				return null;
			}
		}
		public static Camera mainCamera => main;
		public static Camera[] allCameras => Array.FindAll(Array.ConvertAll(FindObjectsOfType(typeof(Camera)), o => (Camera)o), c => c.enabled);

		// Viewport (0..1, with z the distance in front of the camera) to camera space.
		Vector3 ViewportToCamera(Vector3 v)
		{
			float halfH = orthographic ? orthographicSize : v.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			return new Vector3((v.x * 2 - 1) * halfW, (v.y * 2 - 1) * halfH, v.z);
		}
		Vector3 CameraToViewport(Vector3 c)
		{
			float halfH = orthographic ? orthographicSize : c.z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			float halfW = halfH * aspect;
			if (Math.Abs(halfH) < 1e-9f) return new Vector3(0.5f, 0.5f, c.z);
			return new Vector3((c.x / halfW + 1) / 2, (c.y / halfH + 1) / 2, c.z);
		}
		Vector3 ToWorld(Vector3 local) => transform.position + transform.rotation * local;
		Vector3 ToLocal(Vector3 world) => Quaternion.Inverse(transform.rotation) * (world - transform.position);

		public Vector3 ViewportToWorldPoint(Vector3 v) => ToWorld(ViewportToCamera(v));
		public Vector3 WorldToViewportPoint(Vector3 p) => CameraToViewport(ToLocal(p));
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));

		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic)
			{
				Vector3 start = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
				return new Ray(start, transform.forward);
			}
			Vector3 far = ViewportToWorldPoint(new Vector3(v.x, v.y, 1f));
			// This ray starts at the camera's own position. Unity starts a perspective camera's
			// ray on its near clip plane, so distances measured along this ray also include the
			// stretch up to that plane.
			return new Ray(transform.position, far - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are fixed at 1280 by 800 and never change, whereas Unity reports the
		/// device's current resolution.
		/// </summary>
		public static int width { get; } = 1280;
		public static int height { get; } = 800;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}

	public static class SystemInfo
	{
		public static string operatingSystem => "Android OS 4.4.2 / API-19";
		public static string deviceModel => "Stand-in Phone";
		public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
	}

	public static class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait { get; set; } = true;
		public static bool autorotateToPortraitUpsideDown { get; set; } = true;
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
	}
}
