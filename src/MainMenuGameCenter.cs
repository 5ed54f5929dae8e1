using UnityEngine;
using Boo.Lang;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class MainMenuGameCenter : MonoBehaviour {
	
	public void Awake ()
	{
		// The absolute y of -4 is the start point of the bounce, and the button moves from there
		// to where it was placed.
		iTween.MoveFrom(gameObject, new Hash{{"y", -4}, {"time", 1}, {"delay", 1.7f},{"easetype", "easeOutBounce"}, {"onComplete","onInitialAnimComplete" }, {"onCompleteTarget", gameObject}});
	}
	
	public void onInitialAnimComplete ()
	{
		InteractionUtils.addObject(gameObject, "clickLeaderboard", gameObject, Camera.mainCamera);
	}
	
	public void clickLeaderboard ()
	{
		if(!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			// flurry track
			Dictionary<string, string> dict = new Dictionary<string, string>();
			dict["Action"] = "Leaderboard";

			// flurry event
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, dict, false);
		}
		
		iTween.ShakePosition(gameObject, new Hash{{"time", 0.3f}, {"x", 0.1f}});
		// Called straight away, so the leaderboard opens while the shake is still playing.
		onShakeComplete();
		
		audio.Play();
	}

	private void onShakeComplete ()
	{
		AchievementsAndScoresOperations.instance.openLeadeboard("total");
	}

	public void OnDestroy () {
		InteractionUtils.removeObject(gameObject);
	}
}
