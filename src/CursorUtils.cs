/*
 * Tracks a single pointer across frames. On each Update it samples the mouse in the editor or web
 * player, or one touch on devices, and stores its position, a press state and the last movement
 * delta in static fields. The static getters only return what the latest Update stored, so their
 * values change only while a CursorUtils component is running. HitState works as an edge marker:
 * Down or Up normally lasts one frame and then ages into DownNoChange or UpNoChange. ray and
 * cursorPosition3D turn the stored screen position into world-space results through a camera.
 */
using UnityEngine;
using System;

[Serializable]
public class CursorUtils : MonoBehaviour {
	
	[NonSerialized]
	private static object mRay;
	[NonSerialized]
	static HitState cursorState = HitState.UpNoChange;
	[NonSerialized]
	private static Vector3 cursorPosition = Vector3.zero;
	[NonSerialized]
	private static Vector2 deltaPos;
	[NonSerialized]
	private static float deltaT;
	
	/// <summary>
	/// Remembers which finger drove the cursor last frame, so the same finger keeps control while
	/// other fingers touch.
	/// </summary>
	int lastTouchId;
	
    public void Update() {
		if (Application.isEditor || Application.isWebPlayer) {
			// On this path deltaPos and deltaT are never written, so in the editor and web player
			// they stay zero.
			cursorPosition = Input.mousePosition;

			// Track if the cursor just went down or up
			if (Input.GetButtonDown("Fire1")) {
				cursorState = HitState.Down;
			} else if (Input.GetButtonUp("Fire1")) {
				cursorState = HitState.Up;
			}else if (cursorState == HitState.Down) {
				cursorState = HitState.DownNoChange;
			} else if (cursorState == HitState.Up) {
				cursorState = HitState.UpNoChange;
			}		
		}
		else if (Input.touchCount > 0) {
			// Handheld device with touchscreen.
			Touch t = new Touch();
			
			// Prefers the touch whose fingerId matches last frame's; if none matches, the loop
			// ends holding GetTouch(0). A second finger landing does not take over, but lifting
			// the tracked finger hands control to the first remaining touch.
			for (int i=0; i < Input.touches.Length; i++) {
				Touch curT = Input.touches[i];
				if (curT.fingerId == lastTouchId) {
					t = curT;
					break;
				}else{
					t = Input.GetTouch(0);
				}
			}
			
			lastTouchId = t.fingerId;
			
			cursorPosition = new Vector3(t.position.x, t.position.y, 0.0f);
			
			// Track if the cursor just went down or up
			if (t.phase == TouchPhase.Began) {
				cursorState = HitState.Down;
			} else if (t.phase == TouchPhase.Moved)	{
				// Moved and Stationary only age the press state and record movement; they never
				// set Down or Up themselves.
				if (cursorState == HitState.Down)
						cursorState = HitState.DownNoChange;
				else if (cursorState == HitState.Up)
						cursorState = HitState.UpNoChange;
				deltaPos = t.deltaPosition;
				deltaT = t.deltaTime;
			} else	if (t.phase == TouchPhase.Stationary) {
				deltaPos = t.deltaPosition;
				deltaT = t.deltaTime;
				if (cursorState == HitState.Down) {
					cursorState = HitState.DownNoChange;
				} else if (cursorState == HitState.Up) {
					cursorState = HitState.UpNoChange;
				}
			} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				cursorState = HitState.Up;
			}
		}
		else {
			// Handheld device without touchscreen.
			if (cursorState == HitState.Down) {
				cursorState = HitState.DownNoChange;
			} else if (cursorState == HitState.Up) {
				cursorState = HitState.UpNoChange;
				deltaPos = Vector2.zero;
				deltaT = 0.0f;
			}	
		}	
	}
	
	/**
	 * Return cursor 2D position delta
	 */
	public static Vector2 deltaPosition() {
		return deltaPos;
	}
	
	/**
	 * Return cursor 2D position delta time
	 */
	public static float deltaTime() {
		return deltaT;
	}
	
	/**
	 * Returns a ray going from camera through the cursor position.
	 * 
	 * PARAMETERS :
	 * 	* cam :: Camera to use for ray generation.
	 * 
	 * RETURNS :
	 * 	* Ray ( or null )
	 */
	public static object ray(Camera cam) {
		object r;
		// The result is a boxed Ray only while pressed (Down or DownNoChange) and null otherwise,
		// so callers null-check and then cast, e.g. (Ray)CursorUtils.ray().
		if (cursorState == HitState.Down || cursorState == HitState.DownNoChange) {
			if (cam == null)
				cam = Camera.main;
			r = cam.ScreenPointToRay(cursorPosition);
		}else
			r = null;
		return r;
	}
	public static object ray() {
		return ray(Camera.main);
	}

	public static HitState hitState() {
		return cursorState;
	}
	
	public static Vector3 cursorPositionPx() {
		return cursorPosition;
	}
	
	public static Vector3 cursorPosition3D(float distFromCam, Camera cam) {
		return cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
	}
	
	public static Vector3 cursorPosition3D(float distFromCam) {
		return Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distFromCam));
	}
	
	public static Vector3 cursorPosition3D(GameObject @object, Camera cam) {
		// Using the object's own screen depth puts the returned point in the screen-parallel plane
		// through the object; an object 10 units ahead along the view gives a point 10 units
		// ahead.
		return cam.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(@object, cam)));
	}
	
	public static Vector3 cursorPosition3D(GameObject @object) {
		return Camera.main.ScreenToWorldPoint(new Vector3(cursorPosition.x, cursorPosition.y, distanceFromCam(@object, Camera.main)));
	}
	
	/// <summary>
	/// The object's depth along the camera's view, as ScreenToWorldPoint takes it.
	/// </summary>
	public static float distanceFromCam(GameObject @object, Camera cam) {
		return cam.WorldToScreenPoint(@object.transform.position).z;
	}
	
	public static float distanceFromCam(GameObject @object) {
		return Camera.main.WorldToScreenPoint(@object.transform.position).z;
	}

}
