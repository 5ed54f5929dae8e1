/*
 * Snaps the object to an edge or the middle of the HUD camera's view once, in Awake. Each axis is
 * set separately from a screen point projected into world space at the object's depth, then
 * shifted by baseX or baseY; the other coordinates are kept.
 */
using UnityEngine;

[System.Serializable]
public class HUDAlign : MonoBehaviour 
{
	public Camera hudCam;
	public HAlign hAlign;
	public VAlign vAlign;
	public float baseX;
	public float baseY;

	public void Awake()
	{
		// Uses the camera found by the name HudCam when none is assigned.
		if (hudCam==null)
			hudCam = Utils.getCamera("HudCam");
		if (hAlign == HAlign.Left) 
		{
			// Passing the object's distance from the camera as z makes the projected point lie at
			// the object's own depth.
			float x = hudCam.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject, hudCam))).x + baseX;
			Vector3 nuPos = transform.position;
			nuPos.x = x;
			transform.position = nuPos;
		} 
		else if (hAlign == HAlign.Right) 
		{
			// Subtracting baseX moves the object inward from the right edge; the Top case
			// subtracts baseY the same way.
			float x = hudCam.ScreenToWorldPoint(new Vector3(Screen.width, 0, CursorUtils.distanceFromCam(gameObject, hudCam))).x - baseX;
			Vector3 nuPos = transform.position;
			nuPos.x = x;
			transform.position = nuPos;
		} 
		else if (hAlign == HAlign.Center) 
		{
			float x = hudCam.ScreenToWorldPoint(new Vector3(Screen.width/2, 0, CursorUtils.distanceFromCam(gameObject, hudCam))).x + baseX;
			Vector3 nuPos = transform.position;
			nuPos.x = x;
			transform.position = nuPos;
		}

		switch (vAlign) 
		{
		case VAlign.Top:
			float y = hudCam.ScreenToWorldPoint(new Vector3(0, Screen.height, CursorUtils.distanceFromCam(gameObject, hudCam))).y - baseY;
			Vector3 nuPos = transform.position;
			nuPos.y = y;
			transform.position = nuPos;
			break;
		case VAlign.Bottom:
			float y1 = hudCam.ScreenToWorldPoint(new Vector3(0, 0, CursorUtils.distanceFromCam(gameObject, hudCam))).y + baseY;
			Vector3 nuPos1 = transform.position;
			nuPos1.y = y1;
			transform.position = nuPos1;
			break;
		case VAlign.Center:
			float y2 = hudCam.ScreenToWorldPoint(new Vector3(0, Screen.height/2, CursorUtils.distanceFromCam(gameObject, hudCam))).y + baseY;
			Vector3 nuPos2 = transform.position;
			nuPos2.y = y2;
			transform.position = nuPos2;
			break;
		}
	}
}
