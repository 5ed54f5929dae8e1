using UnityEngine;

public class RotationFix : MonoBehaviour
{
	public bool canSleep = true;
	
	// Use this for initialization
	void Start ()
	{
		// All four off stops the on-screen keyboard from rotating.
		TouchScreenKeyboard.autorotateToPortrait = false;
		TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
		TouchScreenKeyboard.autorotateToLandscapeLeft = false;
		TouchScreenKeyboard.autorotateToLandscapeRight = false;
		
		if (!canSleep) {
			Screen.sleepTimeout = -1;// no sleep
		} else {
			// Minus two leaves dimming to the device's own setting.
			Screen.sleepTimeout = -2;
		}
		useGUILayout=false;
	}
}
