using UnityEngine;
using Boo.Lang;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class NewsButtonScript : MonoBehaviour {

	
		public void Awake ()
	{
		iTween.MoveFrom(gameObject, new Hash{{"y", -4}, {"time", 1}, {"delay", 1.1f},{"easetype", "easeOutBounce"}, {"onComplete","onInitialAnimComplete" }, {"onCompleteTarget", gameObject}});
	}
	
	public void onInitialAnimComplete ()
	{
		// Unlike the HUD buttons, this registers without a camera argument.
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
	}
	
	private bool oldSoundState;
	private bool openedView;
	
	public void onButtonPressed ()
	{
		if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			// flurry track
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["Action"] = "News";

			// flurry event
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, dict, false);
		}
		
		iTween.ShakePosition(gameObject, new Hash{{"time", 0.3f}, {"x", 0.1f}});
		// The web view is requested right away, without waiting for the shake.
		onShakeComplete();

		audio.Play();
	}

	private void onShakeComplete ()
	{
		if(Configuration.AMAZON_BUILD){
			EtceteraAndroid.showCustomWebView(Configuration.NEWS_URL_AMAZON, true, false);
		}else{
			EtceteraAndroid.showCustomWebView(Configuration.NEWS_URL_GOOGLE, true, false);
		}
	}

	public void OnDestroy () {
		InteractionUtils.removeObject(gameObject);
	}
}
