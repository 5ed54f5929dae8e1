/*
 * Slides the button in from the left, shows its notification icon according to a saved setting,
 * and registers for taps once the slide ends. A tap hides the icon and saves it as hidden, logs
 * analytics, shakes the button, opens a page and plays a sound.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class GetMoreScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject notificationIcon;

	private bool oldSoundState;

	private bool openedView;

	public virtual void  Awake()
	{
		iTween.MoveFrom(gameObject, new Hashtable { {"x", -7}, {"time", 1}, {"easetype", "easeOutQuad"}, {"onComplete", "onInitialAnimComplete"}, {"onCompleteTarget", gameObject} });
		if (Configuration.isGetMoreNotificationVisible())
		{
			notificationIcon.SetActive(true);
		}
		else
		{
			notificationIcon.SetActive(false);
		}
	}
	
	public virtual void  onInitialAnimComplete()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
	}
	
	public virtual void  onButtonPressed()
	{
		notificationIcon.SetActive(false);
		Configuration.isGetMoreNotificationVisible(false);
		// AchievementsButtonScript uses the same flag key, so only the first of these buttons to
		// be pressed logs the entry event.
		if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
		{
			System.Collections.Generic.Dictionary<string, string> entryParams = new System.Collections.Generic.Dictionary<string, string>();
			entryParams["Action"] = "Get More";
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
			Prime31.FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, entryParams, false);
		}
		System.Collections.Generic.Dictionary<string, string> eventParams = new System.Collections.Generic.Dictionary<string, string>();
		// The first press, which finds this flag unset, is tagged as a unique count. Later presses
		// are tagged per session, and both use the same event name.
		if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.GET_MORE))
		{
			eventParams[FlurryEvents.BY_UNIQUE] = "Count";
			Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.GET_MORE, true);
		}
		else
		{
			eventParams[FlurryEvents.BY_SESSION] = "Count";
		}
		Prime31.FlurryAnalytics.logEvent(FlurryEvents.GET_MORE, eventParams, false);
		iTween.ShakePosition(gameObject, new Hashtable { {"time", 0.3f}, {"x", 0.1f} });
		onShakeComplete();
		audio.Play();
	}
	
	private void  onShakeComplete()
	{
		// Amazon builds open the page in the external browser. Other builds show it in an in-app
		// web view.
		if (Configuration.AMAZON_BUILD)
		{
			UnityEngine.Application.OpenURL("http://www.velsato.com/mobile-games/Amazon/");
		}
		else
		{
			Prime31.EtceteraAndroid.showCustomWebView("http://www.velsato.com/mobile-games/Android/", true, false);
		}
	}
	
	public virtual void  OnDestroy()
	{
		InteractionUtils.removeObject(gameObject);
	}
}
