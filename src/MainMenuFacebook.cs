/*
 * Animates a menu button that starts a Facebook login, with a coin marker shown until the login
 * reward has been granted. Start refreshes the coin and slides the button up from 4 units below
 * after a 2.4 second delay. Input is registered only when that slide ends, so the button cannot be
 * pressed earlier. A press logs the shared entry event once, shakes, plays a sound and asks
 * FacebookOperations to log in. FacebookOperations then reports back by the method name
 * onFbLoginComplete.
 */
using UnityEngine;
using Boo.Lang;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class MainMenuFacebook : MonoBehaviour {
	
	public GameObject coin;
	
	public void Start ()
	{
		updateCoin();
		iTween.MoveFrom(gameObject, new Hash{{"y", transform.position.y-4}, {"time", 0.5f}, {"delay", 2.4f},{"easetype", "easeOutQuad"}, {"onComplete","onInitialAnimComplete" }, {"onCompleteTarget", gameObject}});
	}
	
	public void onInitialAnimComplete ()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, Utils.getCamera("HudCam"));
	}
	
	public void onButtonPressed ()
	{
		// All main menu buttons use this same flag key, so only the first one pressed while the
		// flag is unset logs its Action and sets the flag.
		if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			// flurry track
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["Action"] = "Facebook";

			// flurry event
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, dict, false);
		}
		
		iTween.ShakePosition(gameObject, new Hash{{"time", 0.3f}, {"x", 0.1f}});
		// Runs at once rather than after the 0.3 second shake.
		onShakeComplete();
		
		audio.Play();
	}
	
	private void onShakeComplete ()
	{
		print("<fb> PRESSED BUTTON > LOGIN FACEBOOK !!!");
		FacebookOperations.instance.login("onFbLoginComplete", gameObject);
	}
	
	private void onFbLoginComplete ()
	{
		// After login the Facebook page is opened and the coin is refreshed, so the coin hides if
		// the login granted the reward.
		Application.OpenURL(Configuration.FACEBOOK_PAGE);
		updateCoin();
	}
	
	public void  updateCoin ()
	{
		// The coin is active exactly while the Facebook login reward has not been granted.
		if(Configuration.gotZoldForFBLogin()){
			coin.SetActive(false);
		}else{
			coin.SetActive(true);
		}
	}
	
	public void OnDestroy () {
		InteractionUtils.removeObject(gameObject);
	}
}
