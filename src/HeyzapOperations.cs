/*
 * Keeps a single ad-handling object that starts the Heyzap SDK and reacts to interstitial state
 * strings through one listener. The listener shows the first available ad when conditions hold,
 * mutes audio while ad audio plays, and sets a public flag while an ad is visible.
 */
using P31RestKit;
using System;
using UnityEngine;

public class HeyzapOperations : MonoBehaviour
{
    public static HeyzapOperations instance;
    public bool DID_SHOW_FIRST_AD;
    public bool interactionDisabled;
    private float volume;

    private void Awake()
    {
        // Any later instance destroys itself, so the first one keeps the role.
        if (instance != null)
        {
            print("Only one instance of the HeyzapOperations script in a scene is allowed");
            Destroy(gameObject);
            return;
        }
        else
            instance = this;
    }

    private void Start()
    {
        // A duplicate, destroyed in Awake, leaves the SDK and its listener to the first instance.
        if (instance != this)
            return;
        Heyzap.HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
        Heyzap.HZInterstitialAd.AdDisplayListener adDisplayListener = delegate (string adState, string adTag)
        {
            // PlayerPrefs.GetInt returns 0 for a missing key, so ads count as not removed until
            // the key is set; a first launch (count 1) never shows one.
            if (adState.Equals("available") && !DID_SHOW_FIRST_AD && PlayerPrefs.GetInt("adsRemoved") == 0 && PlayerPrefs.GetInt("appLaunchCount", 0) > 1 && Application.loadedLevel == 2)
            {
                Heyzap.HZInterstitialAd.Show();
                DID_SHOW_FIRST_AD = true;
            }
            if (adState.Equals("audio_starting"))
            {
                // The volume is saved before muting so that "audio_finished" can restore it.
                volume = AudioListener.volume;
                AudioListener.volume = 0f;
            }
            if (adState.Equals("audio_finished"))
            {
                AudioListener.volume = volume;
            }
            if (adState.Equals("show"))
            {
                interactionDisabled = true;
            }
            if (adState.Equals("hide"))
            {
                interactionDisabled = false;
            }
            if (adState.Equals("click"))
            {
                interactionDisabled = false;
            }
        };
        Heyzap.HZInterstitialAd.SetDisplayListener(adDisplayListener);
        // Keeps the listener and flags alive across scene loads.
        DontDestroyOnLoad(gameObject);
    }
}
