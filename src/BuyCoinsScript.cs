/*
 * Slides the button in from below and registers it for taps once that animation ends. A tap shakes
 * the button and opens the store popup.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[System.Serializable]
public class BuyCoinsScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.Camera hudCam;

	public virtual void  Awake()
	{
		iTween.MoveFrom(gameObject, new Hashtable { {"y", -2.5f}, {"time", 1}, {"delay", 1}, {"easetype", "easeOutQuad"}, {"onComplete", "onInitialAnimComplete"}, {"onCompleteTarget", gameObject} });
	}
	
	public virtual void  onInitialAnimComplete()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
	}
	
	public virtual void  onButtonPressed()
	{
		iTween.ShakePosition(gameObject, new Hashtable { {"time", 0.3f}, {"x", 0.1f} });
		onShakeComplete();
	}
	
	private void  onShakeComplete()
	{
		// The popup manager gets this button's HUD camera before the store popup is shown.
		PopupManager.instance.hudCam = hudCam;
		PopupManager.instance.showStorePopup();
	}
	
	public virtual void  OnDestroy()
	{
		InteractionUtils.removeObject(gameObject);
	}
}
