using UnityEngine;
using System.Collections;
using Boo.Lang;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class PlayButtonScript : MonoBehaviour {
	
	private bool pressed = false;
	
	public void Awake ()
	{
		iTween.MoveFrom(gameObject, new Hash{{"y", -4}, {"time", 1}, {"delay", 0.8f},{"easetype", "easeOutBounce"}, {"onComplete","onInitialAnimComplete" }, {"onCompleteTarget", gameObject}});
	}
	
	public void onInitialAnimComplete ()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
	}
	
	public IEnumerator onButtonPressed ()
	{
		if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			// flurry track
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["Action"] = "Play";

			// flurry event
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, dict, false);
		}
		
		// pressed is never reset, so only the first press starts the fade and scene load.
		if(!pressed){
			pressed = true;
			iTween.ShakePosition(gameObject, new Hash{{"time", 0.3f}, {"x", 0.1f}});
			
			
			
			audio.Play();
			
			// Waiting here keeps the scene load from starting until the screen has faded to black.
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			
			Application.LoadLevel("UITest");	
			
		}

		
	}

	public void OnDestroy () {
		InteractionUtils.removeObject(gameObject);
	}

}
