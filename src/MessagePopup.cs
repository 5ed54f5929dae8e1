/*
 * One-button message window. Awake styles the text with the normal white font, shows message and
 * registers okButton with the HUD camera; pressing it sends okCallback to callbackTarget.
 */
using UnityEngine;

[System.Serializable]
public class MessagePopup : MonoBehaviour 
{
	public string message;
	public string okCallback;
	public GameObject callbackTarget;
	public TextMesh textField;
	public GameObject okButton;
	
	public void Awake()
	{
		textField.font = FontLocalizer.getFont(FontType.Normal);
		textField.renderer.material = FontLocalizer.getFontColor(FontType.Normal,FontColor.White);
		textField.text = message;
		InteractionUtils.addObject(okButton, "onOkPressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onOkPressed()
	{
		callbackTarget.SendMessage(okCallback);
	}
	
	public void OnDestroy()
	{
		InteractionUtils.removeObject(okButton);
	}
}
