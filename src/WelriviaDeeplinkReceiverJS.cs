/*
 * Grants a weekly coin bonus to players who arrived through a reward deep link. Start first pays
 * any due bonus if the feature is already unlocked, then reads the Android launch intent. A reward
 * URI unlocks the feature and pays at once when no timestamp has been stored. Each payment is
 * gated by the stored timestamp against server time.
 */
using System;
using UnityEngine;

[Serializable]
public class WelriviaDeeplinkReceiverJS : MonoBehaviour
{
    public virtual void Start()
    {
        if (Configuration.isWelriviaBonusAvailable())
        {
            tryGiveBonus();
        }
        handleIntent();
    }

    public virtual void tryGiveBonus()
    {
        // Without a known server time the interval cannot be checked, so nothing is paid.
        if (ServerTime.instance.conState == CONNECTION_STATE.ConnectionFailed)
        {
            print("Time unknown! Not giving bonus.");
            return;
        }
        // Seven days in seconds, 604800: with a stored stamp of 1000000, a bonus is due once
        // server time reaches 1604800, and the stamp then moves to that server time.
        int bonusInterval = 86400 * 7;
        if (Configuration.welriviaBonusTimestamp() + bonusInterval <= ServerTime.instance.serverTime)
        {
            giveBonusCoins(3000, "3000Welrivia", "Congratulations! Your weekly \n reward is: 3000 Zold");
            Configuration.welriviaBonusTimestamp(ServerTime.instance.serverTime);
        }
    }

    private void handleIntent()
    {
        // Any exception from the Java calls is swallowed, so a launch without a usable URI leaves
        // the bonus state unchanged.
        try
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject intent = activity.Call<AndroidJavaObject>("getIntent", new object[] { });
            String action = intent.Call<String>("getAction", new object[] { });
            AndroidJavaObject data = intent.Call<AndroidJavaObject>("getData", new object[] { });
            String uri = data.Call<String>("toString", new object[] { });
            if (uri == "bpz://reward")
            {
                // With a stamp of 0 the weekly check passes for any server time of at least
                // 604800, so the first arrival pays immediately.
                if (Configuration.welriviaBonusTimestamp() == 0)
                {
                    tryGiveBonus();
                }
                Configuration.isWelriviaBonusAvailable(true);
            }
        }
        catch(Exception)
        {
        }
    }

    private void giveBonusCoins(int bonus, String bonusId, String message)
    {
        Configuration.coins(Configuration.coins() + bonus);
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showMessage(message, "destroyMessagePopup", gameObject, true);
        Configuration.gotBonusZold(bonusId, true);
    }

    private void destroyMessagePopup()
    {
        PopupManager.instance.clearMessages();
    }

    public virtual void Update()
    {
    }
}
