/*
 * Slides the button up from below, and registers it for taps with the main camera only after that
 * ends. A tap logs an entry event once, shakes the button, opens achievements and plays its sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class AchievementsButtonScript : UnityEngine.MonoBehaviour
{
	public virtual void  Awake()
	{
		iTween.MoveFrom(gameObject, new Hashtable { {"y", -4}, {"time", 1}, {"delay", 1.4f}, {"easetype", "easeOutBounce"}, {"onComplete", "onInitialAnimComplete"}, {"onCompleteTarget", gameObject} });
	}
	
	public virtual void  onInitialAnimComplete()
	{
		// Taps made during the slide-in are ignored, because registration waits for it to end;
		// OnDestroy removes the registration.
		InteractionUtils.addObject(gameObject, "buttonPressed", gameObject, UnityEngine.Camera.mainCamera);
	}
	
	public virtual void  buttonPressed()
	{
		// The flag is stored before logging, so the entry event is sent only while the flag is
		// unset.
		if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			System.Collections.Generic.Dictionary<string, string> eventParams = new System.Collections.Generic.Dictionary<string, string>();
			eventParams["Action"] = "Achievements";
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			Prime31.FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, eventParams, false);
		}
		iTween.ShakePosition(gameObject, new Hashtable { {"time", 0.3f}, {"x", 0.1f} });
		onShakeComplete();
		audio.Play();
	}
	
	private void  onShakeComplete()
	{
		AchievementsAndScoresOperations.instance.openAchievements();
	}
	
	public virtual void  OnDestroy()
	{
		InteractionUtils.removeObject(gameObject);
	}
}
