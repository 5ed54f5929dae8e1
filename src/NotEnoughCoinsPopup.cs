/*
 * Two-button popup whose message and callbacks are set before Awake runs. OK sends okCallback to
 * callbackTarget. Buy optionally notifies callbackTarget, then passes this popup's HUD camera to
 * the PopupManager and opens the store.
 */
using UnityEngine;

[System.Serializable]
public class NotEnoughCoinsPopup : MonoBehaviour 
{
	public string message;
	public string okCallback;
	public string buyCallback;
	public GameObject callbackTarget;
	public TextMesh textField;
	public GameObject okButton;
	public GameObject buyButton;
	public Camera hudCam;

	public void Awake()
	{
		textField.text = message;
		InteractionUtils.addObject(okButton, "onOkPressed", gameObject, hudCam);
		InteractionUtils.addObject(buyButton, "onBuyPressed", gameObject, hudCam);
	}

	public void onOkPressed()
	{
		callbackTarget.SendMessage(okCallback);
	}

	public void onBuyPressed()
	{
		// DontRequireReceiver lets buyCallback go unhandled without a Unity error.
		callbackTarget.SendMessage(buyCallback, null, SendMessageOptions.DontRequireReceiver);
		PopupManager.instance.hudCam = hudCam;
		PopupManager.instance.showStorePopup();
	}

	public void OnDestroy()
	{
		InteractionUtils.removeObject(okButton);
		InteractionUtils.removeObject(buyButton);
	}
}
