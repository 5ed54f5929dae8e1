/*
 * Generic confirmation popup: Awake shows the message and registers both buttons on the HudCam
 * camera. Each press sends the configured callback name to callbackTarget via SendMessage.
 */
using UnityEngine;

public class YesNoPopup : MonoBehaviour {
    public string message;
    public string yesCallback;
    public string noCallback;
    public GameObject callbackTarget;
    public TextMesh textField;
    public GameObject yesButton;
    public GameObject noButton;

	public virtual void Awake(){
        textField.font = FontLocalizer.getFont(FontType.Normal);
        textField.renderer.material = FontLocalizer.getFontColor(FontType.Normal, FontColor.White);
        // message is read only once here; later changes to it are not displayed.
        textField.text = message;
        InteractionUtils.addObject(yesButton, "onYesPressed", this.gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(noButton, "onNoPressed", this.gameObject, Utils.getCamera("HudCam"));
	}

    public virtual void onYesPressed() {
        callbackTarget.SendMessage(yesCallback);
    }

    public virtual void onNoPressed() {
        callbackTarget.SendMessage(noCallback);
    }

	public virtual void OnDestroy(){
        // Unregisters both buttons, matching the registrations in Awake.
        InteractionUtils.removeObject(yesButton);
        InteractionUtils.removeObject(noButton);
	}
}
