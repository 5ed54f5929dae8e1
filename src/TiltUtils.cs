/*
 * Turns keyboard axes (in the editor or web player) or low-pass filtered accelerometer readings
 * (on devices) into a tilt vector. The vector is refreshed each FixedUpdate and read through
 * static accessors on the single instance.
 */
using UnityEngine;
using System;

[Serializable]
public class TiltUtils : MonoBehaviour
{
	[NonSerialized]
		public static TiltUtils instance = null;
		public CameraLook camLook = CameraLook.XZ;
	public float sensitivity = 0.1f;
		Vector3 lowPassValue = Vector3.zero;
		
		Vector3 dir;
		
		void  Awake ()
		{
			if (instance)
				print ("Only one instance of the TiltUtils script in a scene is allowed");
			else
				instance = this;
		}
		
		void  Start ()
		{
			// Seeding the filter with the current reading avoids a slow ramp up from zero.
			lowPassValue = Input.acceleration;
		}
		
		void  FixedUpdate ()
		{
			dir = Vector3.zero;
			
			if (Application.isEditor || Application.isWebPlayer) {
				if (camLook == CameraLook.XZ) {
					dir.x = Input.GetAxis ("Horizontal");
					dir.z = Input.GetAxis ("Vertical");
				}else if(camLook == CameraLook.XY){
					dir.x = Input.GetAxis ("Horizontal");
					dir.y = Input.GetAxis ("Vertical");
				}
			}else {
			
				if (camLook == CameraLook.XZ) {
				// The filter call updates lowPassValue, so the next line reads the fresh y.
				dir.x = LowPassFilterAccelerometer ().x;
				dir.z = lowPassValue.y;
		} else if (camLook == CameraLook.XY) {
				dir.x = LowPassFilterAccelerometer ().x;
				dir.y = lowPassValue.z;
		}
			}
		}
		
		public static CameraLook cameraLook ()
		{
			return instance.camLook;
		}
		
		public static Vector3 tiltDirection ()
		{
			return tiltDirection (true);
		}
		
		public static Vector3 tiltDirection (bool normalized)
		{
			// Only vectors longer than 1 are normalized: keyboard input (1,0,1) has a length of
			// about 1.41 and becomes about (0.71,0,0.71).
			return (!normalized || instance.dir.sqrMagnitude <= 1) ? instance.dir : instance.dir.normalized;
		}
		
		Vector3 LowPassFilterAccelerometer ()
		{
				// With sensitivity 0.1, each step moves a tenth of the way: from 0 toward 1 gives
				// 0.1, then 0.19.
				lowPassValue = Vector3.Lerp(lowPassValue, Input.acceleration, sensitivity);
				return lowPassValue;
		}
		
}
