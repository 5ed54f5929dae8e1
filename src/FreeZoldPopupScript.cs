/*
 * Runs a popup with a close button and two offer buttons, all registered in Awake for taps through
 * the HUD camera, each with its callback named. The second button opens an external URL from
 * Configuration. Closing destroys the popup and clears the popup manager's messages, and OnDestroy
 * drops the three registrations.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class FreeZoldPopupScript : MonoBehaviour
{
	/// <summary>
	/// Static reward amounts, 200 each, shared by all instances rather than set per object.
	/// </summary>
	[NonSerialized]
	public static int REVIEW_ZOLD_REWARD = 200;

	[NonSerialized]
	public static int FACEBOOK_ZOLD_REWARD = 200;

	[NonSerialized]
	public static int VUNGLE_ZOLD_REWARD = 200;

	public GameObject closeButton;

	public GameObject tapJoy1Button;

	public TextMesh tapJoy1LabelA;

	public TextMesh tapJoy1LabelB;

	public GameObject tapJoy2Button;

	public TextMesh tapJoy2LabelA;

	public TextMesh tapJoy2LabelB;

	public TextMesh freeZoldPopupLabel;

	public FreeZoldPopupScript()
	{
	}

	public virtual void Awake()
	{
		InteractionUtils.addObject(closeButton, "onCloseWindow", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(tapJoy1Button, "onTapjoy1Tap", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(tapJoy2Button, "onTapjoy2Tap", gameObject, Utils.getCamera("HudCam"));
	}

	public virtual void onTapjoy1Tap()
	{
	}

	public virtual void onTapjoy2Tap()
	{
		Application.OpenURL(Configuration.EXTERNAL_TAPJOY_URL);
	}

	private void destroyMessagePopup()
	{
		PopupManager.instance.clearMessages();
	}

	public virtual void onCloseWindow()
	{
		// Destroy takes effect at the end of the frame, so clearMessages still runs, and OnDestroy
		// then unregisters the buttons.
		UnityEngine.Object.Destroy(gameObject);
		PopupManager.instance.clearMessages();
	}

	public virtual void OnDestroy()
	{
		InteractionUtils.removeObject(closeButton);
		InteractionUtils.removeObject(tapJoy1Button);
		InteractionUtils.removeObject(tapJoy2Button);
	}
}
