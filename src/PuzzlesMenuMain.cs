/*
 * Runs the puzzles menu scene. On Start it restores the saved scroll position, runs the fade-out,
 * starts the music and logs the sound setting; it also grants a one-time bonus, asks for a review
 * and may show an interstitial. Escape either closes popups or goes back, and the scroll x is
 * saved on leaving.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class PuzzlesMenuMain : MonoBehaviour {
	public GameObject scrollable;
	
	bool pressed = false;
	
	public void Start () {
		
		int savedX = Configuration.puzzleMenuXPosition();
		Vector3 newPos = scrollable.transform.position;
		newPos.x = savedX;
		scrollable.transform.position = newPos;
		
		StartCoroutine( BlackFader.instance.fadeOut() );
		
		BackgroundSound.instance.startMusic();
		
		
		//sound event
		
		Dictionary<string, string> soundEnabled = new Dictionary<string, string>();
		// The first report ever goes under the unique key and sets that key's flag; later reports
		// go under the per-session key.
		if ( !Configuration.flurryUnique ( FlurryEvents.UNIQUE + FlurryEvents.SOUND_ENABLED ) )
		{
			soundEnabled[ FlurryEvents.BY_UNIQUE ] = Configuration.soundIsOn() ? FlurryEvents.YES : FlurryEvents.NO;
			Configuration.flurryUnique ( FlurryEvents.UNIQUE + FlurryEvents.SOUND_ENABLED, true );
		}
		else
		{
			soundEnabled[ FlurryEvents.BY_SESSION ] = Configuration.soundIsOn() ? FlurryEvents.YES : FlurryEvents.NO;
		}
		
						
		
		// Granted only while the 100easter flag is unset.
		if(!Configuration.gotBonusZold("100easter")){
			string bonusString = Localizer.getString("bonusZold", new string[] { 100.ToString() } );
			StartCoroutine(giveBonusCoins (100, "100easter", bonusString) );
		}
		
		FlurryAnalytics.logEvent (FlurryEvents.SOUND_ENABLED, soundEnabled, false);

		if (Configuration.AMAZON_BUILD)
			EtceteraAndroid.askForReview(2, 1, 1, Localizer.getString ("pleaseReview"), Localizer.getString ("reviewMsg"), true);
		else
		EtceteraAndroid.askForReview(0, 1, 1, Localizer.getString ("pleaseReview"), Localizer.getString ("reviewMsg"), false);
		
		// Shows an interstitial only if none was shown yet, ads are not removed and the app has
		// launched more than once.
		if ( !HeyzapOperations.instance.DID_SHOW_FIRST_AD && !Configuration.adsRemoved() && Configuration.appLaunchCounter() > 1 )
		{
			Heyzap.HZInterstitialAd.Show();
			HeyzapOperations.instance.DID_SHOW_FIRST_AD = true;
		}
	}
	
	IEnumerator giveBonusCoins (int bonus, string bonusId, string message)
	{
		// The flag is set only after the delay and the message, so leaving the scene within that
		// second grants nothing and the bonus is offered again next time.
		yield return new WaitForSeconds ( 1 );
		Configuration.coins ( Configuration.coins () + bonus );
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		
		PopupManager.instance.showMessage (message,
			                        "destroyMessagePopup", gameObject, true );
		Configuration.gotBonusZold (bonusId, true);
	}
	
	public void Update () {
		// Escape closes open popups first; only with none open does it leave the scene.
		if ( Input.GetKeyDown ( KeyCode.Escape ) && !PopupManager.isPopupActive() )
			StartCoroutine ( backPressed () );
		else if ( Input.GetKeyDown ( KeyCode.Escape ) && PopupManager.isPopupActive() )
			PopupManager.instance.clearMessages ();
	}

	
	public System.Collections.IEnumerator backPressed () {
		// Guards against repeated Escape presses starting several loads.
		if (!pressed) {
			pressed = true;
			
			saveSrollPosition();
			yield return StartCoroutine ( BlackFader.instance.fadeIn() );
			Application.LoadLevel (Scenes.MAIN_MENU);
		}
	}
	
	void destroyMessagePopup ()
	{
		PopupManager.instance.clearMessages ();
	}

	public void OnDestroy ()
	{
		saveSrollPosition();
	}

	public void saveSrollPosition ()
	{
		// The cast truncates, so an x of -12.7 is stored as -12; OnDestroy saves the position
		// again.
		if (scrollable != null)
			Configuration.puzzleMenuXPosition ((int)scrollable.transform.position.x);
	}
}
