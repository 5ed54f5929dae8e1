/*
 * Grants a coin reward each time a rewarded video ad ends, and shows one popup with the running
 * total for ads watched in a row. Awake keeps the first instance, starts the Android ad SDK and
 * subscribes to its ad-end event, except in Amazon builds; OnDestroy unsubscribes. Closing the
 * popup resets the running count.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class VungleOperations : MonoBehaviour
{
    [NonSerialized]
    public static VungleOperations instance;
    private GameObject msgWindow;
    private int replays;

    public virtual void Awake()
    {
        // A second copy only prints and never subscribes, so each ad end is handled once.
        if (instance)
        {
            print("Only one instance of the VungleOperations script in a scene is allowed");
        }
        else
        {
            instance = this;
            Hashtable vungleParams = new Hashtable();
            vungleParams["gender"] = 0;
            vungleParams["adOrientation"] = 2;
            // Amazon builds return before init and subscription; the pause and destroy handlers
            // check the same flag.
            if (Configuration.AMAZON_BUILD)
            {
                return;
            }
            VungleAndroid.init(Configuration.VUNGLE_GOOGLE_ID);
            VungleAndroidManager.onVungleAdEndEvent += onGoogleVungleMoviePlayedEvent;
        }
    }

    public virtual void showVideoAd()
    {
        print("showVideoAd: " + VungleAndroid.isVideoAvailable());
        if (VungleAndroid.isVideoAvailable())
        {
            // When no video is available, nothing is shown and no reward follows.
            VungleAndroid.displayIncentivizedAdvert(false);
        }
    }

    void vungleMoviePlayedEvent(Hashtable data)
    {
        print("vungleMoviePlayedEvent - give money");
        ResultLogger.logObject(data);
        adPlayed();
    }

    void onGoogleVungleMoviePlayedEvent()
    {
        print("onGooglevungleMoviePlayedEvent - give money");
        adPlayed();
    }

    void adPlayed()
    {
        // The old popup is removed so only one stays on screen, rebuilt below with the new total.
        if (msgWindow != null)
        {
            PopupManager.instance.removeMessage(msgWindow);
        }
        replays++;
        Configuration.coins(Configuration.coins() + FreeZoldPopupScript.VUNGLE_ZOLD_REWARD);
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        // With a reward of R and three ads watched before closing, the coins grow by R each time
        // and the text shows 3R.
        string payload = Localizer.getString("bonusZoldVungle", new string[] {
                            (FreeZoldPopupScript.VUNGLE_ZOLD_REWARD * replays).ToString()
        });
        msgWindow = PopupManager.instance.showMessage(payload, "destroyMessagePopupVungle", gameObject, false);
    }

    public virtual void destroyMessagePopupVungle()
    {
        print("vnglOPs destroyMessagePopupVungle");
        PopupManager.instance.removeMessage(msgWindow);
        msgWindow = null;
        // A zero count makes the next ad start a fresh total.
        replays = 0;
    }

    public virtual void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            if (Configuration.AMAZON_BUILD)
            {
            }
            else
            {
                VungleAndroid.onPause();
            }
        }
        else
        {
            if (Configuration.AMAZON_BUILD)
            {
                return;
            }
            VungleAndroid.onResume();
        }
    }

    public virtual void OnDestroy()
    {
        if (Configuration.AMAZON_BUILD)
        {
            return;
        }
        // Unsubscribing keeps the static event from calling a destroyed object.
        VungleAndroidManager.onVungleAdEndEvent -= onGoogleVungleMoviePlayedEvent;
    }

    public virtual void Main()
    {
    }
}
