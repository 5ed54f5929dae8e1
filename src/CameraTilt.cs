/*
 * Each enabled frame, moves the camera toward a point offset from initialPos by the device tilt,
 * then aims it at initialLook. Negative tilt components are scaled by min and positive ones by
 * max, in the plane TiltUtils.cameraLook selects (XZ or XY). The axis off that plane keeps the
 * camera's current value. Lerp with 0.1 closes a tenth of the remaining gap each frame.
 */
using Boo.Lang;
using System;
using UnityEngine;


[Serializable]
public class CameraTilt : MonoBehaviour
{
	
	public Vector3 initialPos;
	public Vector3 initialLook;
	public Vector2 min;
	public Vector2 max;
	public bool enable;
	
	private Vector3 dir;
	
	public CameraTilt () : base()
	{
		initialPos = new Vector3(0.0f, 0.0f, -10.0f);
		initialLook = new Vector3(0.0f, 0.0f, 0.0f);
		min = new Vector2(-1.0f, -1.0f);
		max = new Vector2(1.0f, 1.0f);
		enable = true;
	}
	
	public virtual void Update ()
	{
		if ( enable )
		{
			dir =  TiltUtils.tiltDirection();
			if ( TiltUtils.cameraLook() == CameraLook.XZ )
			{
				if ( dir.x < 0 )
				{
					// min holds negative limits, so the tilt's size scales it; e.g. tilt -0.5 with
					// min.x -1 gives -0.5.
					dir.x = -dir.x * min.x;
				}
				else
				{
					dir.x = dir.x * max.x;
				}
				if ( dir.z < 0 )
				{
					dir.z = -dir.z * min.y;
				}
				else
				{
					dir.z = dir.z * max.y;
				}
				dir.x = dir.x + initialPos.x;
				// The height is held, so the camera only slides across the XZ plane.
				dir.y = transform.position.y;
				dir.z = dir.z + initialPos.z;
			}
			else if ( TiltUtils.cameraLook() == CameraLook.XY )
			{
				if ( dir.x < 0 )
				{
					dir.x = -dir.x * min.x;
				}
				else
				{
					dir.x = dir.x * max.x;
				}
				if ( dir.y < 0 )
				{
					dir.y = -dir.y * min.y;
				}
				else
				{
					dir.y = dir.y * max.y;
				}
				dir.x = dir.x + initialPos.x;
				dir.y = dir.y + initialPos.y;
				dir.z = transform.position.z;
			}
			transform.position = Vector3.Lerp(transform.position, dir, 0.1f);
			if ( TiltUtils.cameraLook() == CameraLook.XZ )
			{
				transform.LookAt(initialLook, Vector3.forward);
			}
			else if ( TiltUtils.cameraLook() == CameraLook.XY )
			{
				transform.LookAt(initialLook, Vector3.up);
			}
		}
		
	}
}
