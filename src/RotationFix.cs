/*
 * On start, turns off automatic rotation in all four orientations for both the screen and the
 * on-screen keyboard, then sets the sleep timeout from canSleep.
 */
using UnityEngine;

public class RotationFix : MonoBehaviour
{
    public bool canSleep = true;

    private void Start()
    {
        Screen.autorotateToPortrait = false;
        Screen.autorotateToPortraitUpsideDown = false;
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;

        TouchScreenKeyboard.autorotateToPortrait = false;
        TouchScreenKeyboard.autorotateToPortraitUpsideDown = false;
        TouchScreenKeyboard.autorotateToLandscapeLeft = false;
        TouchScreenKeyboard.autorotateToLandscapeRight = false;

        // False keeps the display awake; true returns the timeout to the device's own setting.
        if (!canSleep)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
        } else {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
        }

        useGUILayout = false;
    }
}
