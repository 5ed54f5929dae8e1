/*
 * Slides a help button in from x = 7 over one second, then registers it for clicks. A click logs a
 * one-time entry event, shakes the button and plays its sound. When the shake ends, it spawns the
 * help popup, whose camera is set to the HUD camera. OnDestroy unregisters the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HelpPopupShow: MonoBehaviour
{
	public GameObject helpPopupPrefab;
	public Camera hudCam;
	
	public virtual void Awake()
	{
        Hashtable tweenArgs = new Boo.Lang.Hash();
        tweenArgs.Add("x", 7);
        tweenArgs.Add("time", 1);
        tweenArgs.Add("easetype", "easeOutQuad");
        tweenArgs.Add("onComplete", "onInitialAnimComplete");
        tweenArgs.Add("onCompleteTarget", this.gameObject);
        // MoveFrom places the object at x = 7 and eases it back to its set position; clicks are
        // only enabled in the completion callback.
        iTween.MoveFrom(gameObject, tweenArgs);
	}

    public virtual void onInitialAnimComplete()
    {
        InteractionUtils.addObject(gameObject, "showPopup", gameObject);
    }

    public virtual void showPopup()
    {
        // The stored flag limits the entry event to the first time it is logged.
        if (!Configuration.flurryUnique(FlurryEvents.UNIQUE+FlurryEvents.ENTRY_EVENT))
        {
            Dictionary<String, String> eventParams = new Dictionary<String, String>();
            eventParams["Action"] = "Help";
            Configuration.flurryUnique(FlurryEvents.UNIQUE+FlurryEvents.ENTRY_EVENT, true);
            Prime31.FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, eventParams, false);
        }
        Hashtable shakeArgs = new Boo.Lang.Hash();
        shakeArgs.Add("time", 0.3f);
        shakeArgs.Add("x", 0.1f);
        shakeArgs.Add("oncomplete", "onShakeComplete");
        shakeArgs.Add("onCompleteTarget", this.gameObject);
        iTween.ShakePosition(gameObject, shakeArgs);
        this.audio.Play();
    }

    private void onShakeComplete()
    {
        // The camera is set on the prefab before Instantiate, so the clone's Awake, which
        // registers buttons with cam, already has it.
        HelpPopupScript helpScript = (HelpPopupScript)helpPopupPrefab.GetComponent("HelpPopupScript");
        helpScript.cam = hudCam;
        Instantiate(helpPopupPrefab,
				                new Vector3(0f, 0f, -4f),
				                Quaternion.identity);
    }


    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(gameObject);
    }
}
