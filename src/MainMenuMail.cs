using UnityEngine;
using Boo.Lang;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class MainMenuMail : MonoBehaviour {
	
	public GameObject sharePopupPrefab;
	
	public void Start ()
	{
		iTween.MoveFrom(gameObject, new Hash{{"y", transform.position.y-4}, {"time", 0.5f}, {"delay", 2.6f},{"easetype", "easeOutQuad"}, {"onComplete","onInitialAnimComplete" }, {"onCompleteTarget", gameObject}});
	}
	
	public void onInitialAnimComplete ()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onButtonPressed ()
	{
		if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			// flurry track
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["Action"] = "Share";

			// flurry event
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, dict, false);
		}
		
		iTween.ShakePosition(gameObject, new Hash{{"time", 0.3f}, {"x", 0.1f}});
		onShakeComplete();
		
		audio.Play();
	}
	
	private void onShakeComplete ()
	{
		// The popup manager is given the HUD camera before the popup is shown, so the popup is set
		// up for the camera this button uses.
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showSharePopup();
	}
	
	public void OnDestroy () {
		InteractionUtils.removeObject(gameObject);
	}
}
