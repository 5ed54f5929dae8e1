/*
 * Drives the main menu: each button handler shakes its button with iTween and plays the click
 * sound. Play, Help and Share finish their action in a completion callback that iTween sends back
 * to this object once the 0.3-second shake ends. The first of Play, Leaderboard, Help or Share to
 * pass a shared analytics check logs an entry event naming that action. Awake and the sound toggle
 * keep AudioListener volume and the on/off icons in step with the stored sound setting, and Escape
 * opens a quit popup while no other popup is flagged.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang;
using Prime31;

[System.Serializable]
public class MainMenuButtonScript : MonoBehaviour
{
    /// <summary>
    /// Static handle to the first instance to wake; Update reads the quit flag through it.
    /// </summary>
    [System.NonSerialized]
    public static MainMenuButtonScript Instance;

    public UnityEngine.GameObject CanvasObject;

    public RectTransform TitleTweenPos;

    public RectTransform PlayTweenPos;

    public RectTransform LeaderboardTweenPos;

    public RectTransform HelpTweenPos;

    public RectTransform SoundTweenPos;

    public RectTransform MailTweenPos;

    public UnityEngine.GameObject PlayObject;

    public UnityEngine.GameObject LeaderboardObject;

    public UnityEngine.GameObject HelpObject;

    public UnityEngine.GameObject SoundObject;

    public UnityEngine.GameObject ShareObject;

    public UnityEngine.GameObject TitleObject;

    public UnityEngine.GameObject QuitPrefab;

    public AudioSource buttonSound;

    public UnityEngine.GameObject helpPopupPrefab;

    public UnityEngine.GameObject sharePopupPrefab;

    public UnityEngine.GameObject soundOn;

    public UnityEngine.GameObject soundOff;

    /// <summary>
    /// Set when the quit popup is spawned; while true, Escape does nothing more in Update.
    /// </summary>
    public bool isQuitPopupShown = false;

    /// <summary>
    /// Set by the Help and Share handlers; blocks the Escape quit popup while true.
    /// </summary>
    public bool isPopupActive = false;

    public virtual void Awake()
    {
        // A second copy returns here, leaving the existing Instance and skipping the volume and
        // icon setup.
        if (Instance)
            return;
        
        Instance = this;
        // Volume 0 silences every audio source through the listener, so sound off mutes the whole
        // game, not just the theme.
        AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
        updateSound();
    }

    public virtual void Start()
    {
        PlayThemeSound();
    }
	
	public virtual void Update(){
		// Both flags must be false, so repeated Escape presses spawn at most one quit popup while
		// the flag stays set.
		if (Input.GetKeyDown(KeyCode.Escape) && ! Instance.isQuitPopupShown && ! isPopupActive) ShowQuitPopup();
	}

    void PlayThemeSound()
    {
            // Looks the theme object up by name on each call; it must exist in the scene with an
            // AudioSource, or this throws.
            GameObject.Find("ThemeSound").GetComponent<AudioSource>().Play();
    }
	
    public virtual void ShowQuitPopup()
    {
		Instance.isQuitPopupShown = true;
        UnityEngine.Object.Instantiate(QuitPrefab);
	}
	
	public virtual void onPlayPressed()
	{
	    // All four button handlers test this same key and then mark it with the second argument
	    // true, so once one handler marks it the others skip logging.
	    if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
	    {
	        Dictionary<string, string> articleParams = new Dictionary<string, string>();
	        articleParams["Action"] = "Play";
	        Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
	        FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, articleParams);
	    }
	    // The scene load waits for onPlayComplete, which iTween calls on this object after the
	    // 0.3-second, 25-unit horizontal shake.
	    iTween.ShakePosition(PlayObject, new Hashtable() { { "time", 0.3f }, { "x", 25 }, { "oncomplete", "onPlayComplete" }, { "onCompleteTarget", gameObject }, });
        buttonSound.Play();
	}
	
    public virtual void onPlayComplete()
    {
        Application.LoadLevelAsync("UITest");
    }
	
	public virtual void clickLeaderboard()
	{
	    if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
	    {
	        Dictionary<string, string> articleParams = new Dictionary<string, string>();
	        articleParams["Action"] = "Leaderboard";
	        FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, articleParams);
	        Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
	    }
	    // No completion callback here, so the leaderboard opens at once while the button is still
	    // shaking.
	    iTween.ShakePosition(LeaderboardObject, new Hashtable() { { "time", 0.3f }, { "x", 25 } });
		AchievementsAndScoresOperations.instance.openLeadeboard("total");

        buttonSound.Play();
	}
	
    public virtual void onHelpPressed()
    {
	    if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
	    {
            Dictionary<string, string> articleParams = new Dictionary<string, string>();
            articleParams["Action"] = "Help";
            FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, articleParams);
            Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
        }
        // Popup creation is deferred to onHelpComplete after the shake, but the popup flag is set
        // right away so Escape cannot open the quit popup in between.
        iTween.ShakePosition(HelpObject, new Hashtable() { { "time", 0.3f }, { "x", 25 }, { "oncomplete", "onHelpComplete" }, { "onCompleteTarget", gameObject}, });
        buttonSound.Play();
		isPopupActive = true;
    }
	
	void onHelpComplete()
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(helpPopupPrefab);
		// The popup is placed 30 world units below the canvas centre, with z set to 0 by the
		// two-argument Vector3.
		go.transform.parent = CanvasObject.transform;
		go.transform.position = new Vector3( CanvasObject.transform.position.x, CanvasObject.transform.position.y - 30 );
		go.transform.localScale = new Vector3(0.9f, 0.9f, 1);
	}

    public virtual void onSoundClick()
    {
        // Flips the stored setting, then reads it back to set the volume, so the listener follows
        // whatever the setting holds after the write.
        Configuration.soundIsOn(! Configuration.soundIsOn());
        AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
        iTween.ShakePosition(SoundObject, new Hashtable() { { "time", 0.3f }, { "x", 25 }, { "onCompleteTarget", gameObject }, });
        updateSound();
        // Played after the volume change, so turning sound off gives a silent click and turning it
        // on gives an audible one.
        buttonSound.Play();
    }
    void updateSound()
    {
        // Exactly one of the two icons is active at a time, matching the stored setting.
        if (Configuration.soundIsOn())
        {
            soundOn.active = true;
            soundOff.active = false;
        }
        else
        {
            soundOn.active = false;
            soundOff.active = true;
        }
    }

	public virtual void onSharePressed(){
	    if (!Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT))
	    {
            Dictionary<string, string> articleParams = new Dictionary<string, string>();
            articleParams["Action"] = "Share";
            FlurryAnalytics.logEvent(FlurryEvents.ENTRY_EVENT, articleParams);
            Configuration.flurryUnique(FlurryEvents.UNIQUE + FlurryEvents.ENTRY_EVENT, true);
        }
        iTween.ShakePosition(ShareObject, new Hashtable() { { "time", 0.3f }, { "x", 25 }, { "oncomplete", "onShareComplete" }, { "onCompleteTarget", gameObject }, });
        buttonSound.Play();
		isPopupActive = true;
	}

	public virtual void onShareComplete()
	{
		print("here");
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(sharePopupPrefab);
		go.transform.parent = CanvasObject.transform;
		go.transform.position = new Vector3( CanvasObject.transform.position.x, CanvasObject.transform.position.y - 30 );
		// Smaller than the help popup, which uses 0.9 on x and y.
		go.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
	}
	
    public virtual void Main()
    {
        
    }

}
