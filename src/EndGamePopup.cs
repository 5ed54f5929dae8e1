/*
 * Builds the end-of-puzzle result popup from puzzleId, result and endGamePopupType, all of which
 * must be set when Awake runs. Awake scores the run against the puzzle's gold and silver targets,
 * saves any better star result and any higher point total, pays a coin bonus for newly earned
 * stars on a win, and starts timed coroutines and iTween chains. Those chains call the private
 * callbacks below by name on this game object. Four HUD buttons and Escape lead either to a
 * Facebook share or to a scene change; the scene changes share one pressed flag, and OnDestroy
 * unregisters the buttons.
 */
using System;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using Heyzap;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EndGamePopup : MonoBehaviour
{
	/// <summary>
	/// Key into PuzzleData.PUZZLE_DATA, Localizer and Scenes.PUZZLE_SCENES; it must name an entry
	/// there or Awake fails before any text is set.
	/// </summary>
	public string puzzleId = null;

	public EndGamePopupType endGamePopupType;

	/// <summary>
	/// A smaller value is a better grade: it is compared against targetGold first, and the points
	/// formula rewards the amount by which timeLimit exceeds it.
	/// </summary>
	public int result = 0;

	public GameObject fireworkPrefab = null;

	public TextMesh puzzleTitle = null;

	public TextMesh congratText = null;

	public TextMesh scoreLabel = null;

	public TextMesh bonusLabel = null;

	public TextMesh scoreText = null;

	public TextMesh bonusText = null;

	public GameObject replayBtn = null;

	public GameObject facebookBtn = null;

	public GameObject mainMenuBtn = null;

	public GameObject puzzlesMenuBtn = null;

	/// <summary>
	/// Awake, animateStars and the previous-result display index from 0, so the array must hold at
	/// least one star.
	/// </summary>
	public GameObject[] stars = new GameObject[0];

	public GameObject highscoreSign = null;

	public AudioClip winSound = null;

	public AudioClip loseSound = null;

	public AudioClip applause = null;

	private Hashtable puzzleData = null;

	/// <summary>
	/// Stays 0 on Fail and TimeFail, which also suppresses the score count-up and the score part of
	/// the share text.
	/// </summary>
	private int pointsToGive = 0;

	/// <summary>
	/// Set only when this win beats the stored points; onPointAnimEnd reads it to decide whether to
	/// show the highscore sign.
	/// </summary>
	private bool haveHighscore = false;

	/// <summary>
	/// Computed from the star gain even on a loss, but coins are added and the count-up runs only
	/// on a win.
	/// </summary>
	private int bonusToGive = 0;

	private bool pressed = false;

	/// <summary>
	/// Rebuilt on each Facebook press and read later by onFacebookLoginComplete.
	/// </summary>
	private string shareText = null;

	public virtual void Awake()
	{
		object entry = PuzzleData.PUZZLE_DATA[puzzleId];
		puzzleData = (entry as Hashtable) ?? ((Hashtable)RuntimeServices.Coerce(entry, typeof(Hashtable)));
		puzzleTitle.font = FontLocalizer.getFont(FontType.Special);
		puzzleTitle.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		puzzleTitle.text = Localizer.getString(puzzleId);
		scoreLabel.font = FontLocalizer.getFont(FontType.Special);
		scoreLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		scoreLabel.text = Localizer.getString("resultScreen_score");
		bonusLabel.font = FontLocalizer.getFont(FontType.Special);
		bonusLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		bonusLabel.text = Localizer.getString("resultScreen_bonus");
		int timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		float difMultiplier = RuntimeServices.UnboxSingle(puzzleData["difMultiplier"]);
		int maxZold = RuntimeServices.UnboxInt32(puzzleData["maxZold"]);
		float starMultiplier = 0f;
		// Stored codes are 100, 110 or 111, one more star each; any other stored value displays no
		// earlier stars below.
		int previousResult = Configuration.resultForPuzzle(puzzleId);
		int newResult = 0;
		int targetSilver = RuntimeServices.UnboxInt32(puzzleData["targetSilver"]);
		int targetGold = RuntimeServices.UnboxInt32(puzzleData["targetGold"]);
		// Grade is picked from the best tier down; for example with targetGold 30 and targetSilver
		// 60, a result of 45 gives 110 and the silver multiplier.
		if (result <= targetGold)
		{
			newResult = 111;
			starMultiplier = Configuration.STARS_MULTIPLIER_GOLD;
		}
		else if (result > targetGold && result <= targetSilver)
		{
			newResult = 110;
			starMultiplier = Configuration.STARS_MULTIPLIER_SILVER;
		}
		else
		{
			newResult = 100;
			starMultiplier = Configuration.STARS_MULTIPLIER_BRONZE;
		}
		if (endGamePopupType == EndGamePopupType.Win)
		{
			audio.PlayOneShot(winSound, Mathf.Min(AudioListener.volume, audio.volume));
			audio.PlayOneShot(applause, Mathf.Min(AudioListener.volume, audio.volume));
			congratText.font = FontLocalizer.getFont(FontType.Special);
			congratText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.Yellow);
			congratText.text = Localizer.getString("endGameCongrats");
			// Truncated to int; for example with starMultiplier 3, POINTS_COEF_1 100, timeLimit
			// 120, result 60, POINTS_COEF_2 10 and difMultiplier 1.5 the value is (300 + 600) *
			// 1.5 = 1350.
			pointsToGive = (int)((starMultiplier * Configuration.POINTS_COEF_1 + ((float)timeLimit - (float)result) * Configuration.POINTS_COEF_2) * difMultiplier);
			if (pointsToGive > Configuration.pointsForPuzzle(puzzleId))
			{
				Configuration.pointsForPuzzle(puzzleId, pointsToGive);
				haveHighscore = true;
				// Summed after the new best is saved, so the reported total already includes this
				// puzzle's new points.
				int totalPoints = 0;
				int i = 0;
				string[] puzzleIds = PuzzleData.PUZZLES_IDS;
				for (int length = puzzleIds.Length; i < length; i++)
				{
					totalPoints += Configuration.pointsForPuzzle(puzzleIds[i]);
				}
				AchievementsAndScoresOperations.instance.reportScore(totalPoints, "total");
			}
			// Incremented on every win, replays of an already passed puzzle included, so each
			// action is marked only when the count first reaches 1 or 2.
			Configuration.puzzlesPassed(Configuration.puzzlesPassed() + 1);
			if (Configuration.puzzlesPassed() == 1)
			{
				if (!Configuration.actionCompleted(Actions.ONE_PUZZLE_PASSED))
				{
					Configuration.actionCompleted(Actions.ONE_PUZZLE_PASSED, true);
				}
			}
			else
			{
				if (Configuration.puzzlesPassed() == 2 && !Configuration.actionCompleted(Actions.TWO_PUZZLES_PASSED))
				{
					Configuration.actionCompleted(Actions.TWO_PUZZLES_PASSED, true);
				}
			}
		}
		else if (endGamePopupType == EndGamePopupType.Fail)
		{
			audio.PlayOneShot(loseSound, Mathf.Min(AudioListener.volume, audio.volume));
			congratText.font = FontLocalizer.getFont(FontType.Special);
			congratText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.Yellow);
			congratText.text = Localizer.getString("endGameFail");
			pointsToGive = 0;
		}
		else if (endGamePopupType == EndGamePopupType.TimeFail)
		{
			audio.PlayOneShot(loseSound, Mathf.Min(AudioListener.volume, audio.volume));
			congratText.font = FontLocalizer.getFont(FontType.Special);
			congratText.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.Yellow);
			congratText.text = Localizer.getString("endGameTimeFail");
			pointsToGive = 0;
		}
		if (pointsToGive != 0 && endGamePopupType == EndGamePopupType.Win)
		{
			StartCoroutine(startPointsAnim());
		}
		else
		{
			scoreText.text = "0";
		}
		// Earlier stars are shown at half alpha; animateStars later uses that exact alpha to tell
		// an earned star from one being won now.
		if (previousResult != 100)
		{
			if (previousResult != 110)
			{
				if (previousResult == 111)
				{
					for (int i = 0; i < stars.Length; i++)
					{
						stars[i].renderer.enabled = true;
						Color color = stars[i].renderer.material.color;
						color.a = 0.5f;
						stars[i].renderer.material.color = color;
					}
				}
			}
			else
			{
				for (int i = 0; i < stars.Length - 1; i++)
				{
					stars[i].renderer.enabled = true;
					Color color = stars[i].renderer.material.color;
					color.a = 0.5f;
					stars[i].renderer.material.color = color;
				}
			}
		}
		else
		{
			// For 100 only the first star is shown; a previousResult of zero or any value other
			// than 100, 110 or 111 shows no earlier stars.
			stars[0].renderer.enabled = true;
			Color color = stars[0].renderer.material.color;
			color.a = 0.5f;
			stars[0].renderer.material.color = color;
		}
		// Examples: 111 - 100 = 11 pays silver plus gold coins; 110 - 0 = 110 pays bronze plus
		// silver; a worse grade such as 100 - 111 = -11 matches no case and leaves the bonus at 0.
		int resultGain = newResult - previousResult;
		if (endGamePopupType == EndGamePopupType.Win)
		{
			// Only an improvement is saved, so a weaker replay never lowers the stored grade.
			if (resultGain > 0)
			{
				Configuration.resultForPuzzle(puzzleId, newResult);
			}
			StartCoroutine(animateStars(newResult));
		}
		if (resultGain == 111)
		{
			bonusToGive = (int)((float)maxZold * (Configuration.BRONZE_COINS + Configuration.SILVER_COINS + Configuration.GOLD_COINS));
		}
		else if (resultGain == 11)
		{
			bonusToGive = (int)((float)maxZold * (Configuration.SILVER_COINS + Configuration.GOLD_COINS));
		}
		else if (resultGain == 1)
		{
			bonusToGive = (int)((float)maxZold * Configuration.GOLD_COINS);
		}
		else if (resultGain == 10)
		{
			bonusToGive = (int)((float)maxZold * Configuration.SILVER_COINS);
		}
		else if (resultGain == 110)
		{
			bonusToGive = (int)((float)maxZold * (Configuration.BRONZE_COINS + Configuration.SILVER_COINS));
		}
		else if (resultGain == 100)
		{
			bonusToGive = (int)((float)maxZold * Configuration.BRONZE_COINS);
		}
		if (bonusToGive != 0 && endGamePopupType == EndGamePopupType.Win)
		{
			Configuration.coins(Configuration.coins() + bonusToGive);
			StartCoroutine(startBonusAnim());
		}
		else
		{
			bonusText.text = "0";
		}
		// Each button is bound by method name to this object and hit-tested through the HUD
		// camera; the Facebook button is bound only on a win.
		InteractionUtils.addObject(replayBtn, "onReplayPressed", gameObject, Utils.getCamera("HudCam"));
		if (endGamePopupType == EndGamePopupType.Win)
		{
			facebookBtn.renderer.enabled = true;
			InteractionUtils.addObject(facebookBtn, "onFacebookPressed", gameObject, Utils.getCamera("HudCam"));
		}
		InteractionUtils.addObject(mainMenuBtn, "onMainMenuBtnPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(puzzlesMenuBtn, "onPuzzlesMenuBtnPressed", gameObject, Utils.getCamera("HudCam"));
	}

	public virtual void Update()
	{
		// Goes through the same pressed guard as the button, so holding or repeating Escape cannot
		// start a second load.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			StartCoroutine(onPuzzlesMenuBtnPressed());
		}
	}

	public virtual IEnumerator onMainMenuBtnPressed()
	{
		// The pressed flag is shared by both menu buttons, Escape and replay, so only the first of
		// them starts a fade and scene load.
		if (!pressed)
		{
			pressed = true;
			if (mainMenuBtn.audio)
			{
				mainMenuBtn.audio.Play();
			}
			// The interstitial is requested before the fade, unless ads are removed.
			if (!Configuration.adsRemoved())
			{
				HZInterstitialAd.Show();
			}
			// The scene loads only after the fade coroutine ends; messages are cleared first so
			// none carry into the next scene.
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			PopupManager.instance.clearMessages();
			Application.LoadLevel(Scenes.NEW_MAIN_MENU);
		}
	}

	public virtual IEnumerator onPuzzlesMenuBtnPressed()
	{
		if (!pressed)
		{
			pressed = true;
			if (puzzlesMenuBtn.audio)
			{
				puzzlesMenuBtn.audio.Play();
			}
			if (!Configuration.adsRemoved())
			{
				HZInterstitialAd.Show();
			}
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			PopupManager.instance.clearMessages();
			Application.LoadLevel(Scenes.NEW_PUZZLES_MENU);
		}
	}

	/// <summary>
	/// The 3 second wait lets the star animation run first; iTween then counts from 0 to
	/// pointsToGive over 2 seconds, calling onPointsUpdate with each value and onPointAnimEnd at
	/// the end.
	/// </summary>
	private IEnumerator startPointsAnim()
	{
		yield return new WaitForSeconds(3f);
		scoreText.audio.Play();
		Hashtable hashtable = new Hash();
		hashtable.Add("from", 0);
		hashtable.Add("to", pointsToGive);
		hashtable.Add("time", 2);
		hashtable.Add("easetype", "easeInQuad");
		hashtable.Add("onupdate", "onPointsUpdate");
		hashtable.Add("oncomplete", "onPointAnimEnd");
		hashtable.Add("onCompleteTarget", gameObject);
		iTween.ValueTo(gameObject, hashtable);
	}

	private void onPointsUpdate(int newPointsVal)
	{
		scoreText.text = newPointsVal.ToString();
	}

	private void onPointAnimEnd()
	{
		if (haveHighscore)
		{
			startHighscoreSignAnim();
		}
	}

	/// <summary>
	/// MoveFrom and ScaleFrom start the sign offset and enlarged and ease it back into its placed
	/// position and size.
	/// </summary>
	private void startHighscoreSignAnim()
	{
		highscoreSign.renderer.enabled = true;
		Hashtable moveArgs = new Hash();
		moveArgs.Add("x", -4);
		moveArgs.Add("y", 15);
		moveArgs.Add("time", 0.5f);
		moveArgs.Add("easetype", "easeInQuint");
		iTween.MoveFrom(highscoreSign, moveArgs);
		Hashtable scaleArgs = new Hash();
		scaleArgs.Add("x", 5);
		scaleArgs.Add("y", 5);
		scaleArgs.Add("time", 0.5f);
		scaleArgs.Add("easetype", "easeInQuint");
		iTween.ScaleFrom(highscoreSign, scaleArgs);
	}

	/// <summary>
	/// Stars already earned (half alpha) fade up to full, the rest fly in; for 110 and 111 the 0.3
	/// second wait between stars staggers them.
	/// </summary>
	private IEnumerator animateStars(int starsNow)
	{
		switch (starsNow)
		{
		case 100:
			if (stars[0].renderer.material.color.a == 0.5f)
			{
				beginStarFadeAnim(stars[0]);
			}
			else
			{
				StartCoroutine(beginNewStarAnim(stars[0]));
			}
			break;
		case 110:
		{
			for (int k = 0; k < stars.Length - 1; k++)
			{
				if (stars[k].renderer.material.color.a == 0.5f)
				{
					beginStarFadeAnim(stars[k]);
				}
				else
				{
					StartCoroutine(beginNewStarAnim(stars[k]));
				}
				yield return new WaitForSeconds(0.3f);
			}
			break;
		}
		case 111:
		{
			for (int i = 0; i < stars.Length; i++)
			{
				if (stars[i].renderer.material.color.a == 0.5f)
				{
					beginStarFadeAnim(stars[i]);
				}
				else
				{
					StartCoroutine(beginNewStarAnim(stars[i]));
				}
				yield return new WaitForSeconds(0.3f);
			}
			break;
		}
		}
	}

	/// <summary>
	/// Starts a three-step chain: fade to full alpha, then onStarFadedIn scales up by 1.2, then
	/// onStarScaledUp scales back.
	/// </summary>
	private void beginStarFadeAnim(GameObject star)
	{
		Hashtable hashtable = new Hash();
		hashtable.Add("alpha", 1);
		hashtable.Add("time", 1);
		hashtable.Add("easetype", "easeInQuint");
		hashtable.Add("oncomplete", "onStarFadedIn");
		hashtable.Add("oncompleteparams", star);
		hashtable.Add("onCompleteTarget", gameObject);
		iTween.FadeTo(star, hashtable);
	}

	private void onStarFadedIn(GameObject star)
	{
		Hashtable hashtable = new Hash();
		hashtable.Add("x", star.transform.localScale.x * 1.2f);
		hashtable.Add("y", star.transform.localScale.y * 1.2f);
		hashtable.Add("time", 0.3f);
		hashtable.Add("easetype", "linear");
		hashtable.Add("oncomplete", "onStarScaledUp");
		hashtable.Add("oncompleteparams", star);
		hashtable.Add("onCompleteTarget", gameObject);
		iTween.ScaleTo(star, hashtable);
	}

	/// <summary>
	/// Divides by the same 1.2 factor, so the star ends near its size before the pulse.
	/// </summary>
	private void onStarScaledUp(GameObject star)
	{
		Hashtable hashtable = new Hash();
		hashtable.Add("x", star.transform.localScale.x / 1.2f);
		hashtable.Add("y", star.transform.localScale.y / 1.2f);
		hashtable.Add("time", 0.3f);
		hashtable.Add("easetype", "linear");
		iTween.ScaleTo(star, hashtable);
	}

	/// <summary>
	/// Makes the star fully opaque and eases it from an offset, rotated, enlarged pose into place
	/// over 2 seconds.
	/// </summary>
	private IEnumerator beginNewStarAnim(GameObject star)
	{
		star.renderer.enabled = true;
		Color color = star.renderer.material.color;
		color.a = 1f;
		star.renderer.material.color = color;
		Hashtable moveArgs = new Hash();
		moveArgs.Add("x", 0);
		moveArgs.Add("y", 18);
		moveArgs.Add("z", -13);
		moveArgs.Add("time", 2);
		moveArgs.Add("easetype", "easeInQuint");
		iTween.MoveFrom(star, moveArgs);
		Hashtable rotateArgs = new Hash();
		rotateArgs.Add("x", 0);
		rotateArgs.Add("y", 180);
		rotateArgs.Add("z", 180);
		rotateArgs.Add("time", 2);
		rotateArgs.Add("easetype", "easeInQuint");
		iTween.RotateFrom(star, rotateArgs);
		Hashtable scaleArgs = new Hash();
		scaleArgs.Add("x", 5);
		scaleArgs.Add("y", 5);
		scaleArgs.Add("time", 2);
		scaleArgs.Add("easetype", "easeInQuint");
		iTween.ScaleFrom(star, scaleArgs);
		GameObject hudCamObject = Utils.getCamera("HudCam").gameObject;
		Hashtable shakeArgs = new Hash();
		shakeArgs.Add("time", 0.1f);
		shakeArgs.Add("x", 0.3f);
		shakeArgs.Add("y", 0.5f);
		// Delayed 2 seconds so the camera shake lands as the fly-in ends, together with the sound
		// and firework after the wait below.
		shakeArgs.Add("delay", 2);
		iTween.ShakePosition(hudCamObject, shakeArgs);
		yield return new WaitForSeconds(2f);
		star.audio.Play();
		UnityEngine.Object.Instantiate(fireworkPrefab, new Vector3(star.transform.position.x, star.transform.position.y, star.transform.position.z + 1), Quaternion.identity);
	}

	/// <summary>
	/// Waits 5 seconds, longer than the score count-up, then counts the bonus from 0 with a plus
	/// sign and ends in onBonusComplete.
	/// </summary>
	private IEnumerator startBonusAnim()
	{
		yield return new WaitForSeconds(5f);
		bonusText.audio.Play();
		Hashtable hashtable = new Hash();
		hashtable.Add("from", 0);
		hashtable.Add("to", bonusToGive);
		hashtable.Add("time", 2);
		hashtable.Add("easetype", "easeInQuad");
		hashtable.Add("onupdate", "onBonusUpdate");
		hashtable.Add("onCompleteTarget", gameObject);
		hashtable.Add("oncomplete", "onBonusComplete");
		iTween.ValueTo(gameObject, hashtable);
	}

	private void onBonusUpdate(int newBonusVal)
	{
		bonusText.text = "+" + newBonusVal.ToString();
	}

	private void onBonusComplete()
	{
		// Spawns the firework one unit further along z than the bonus text.
		UnityEngine.Object.Instantiate(fireworkPrefab, new Vector3(bonusText.transform.position.x, bonusText.transform.position.y, bonusText.transform.position.z + 1), Quaternion.identity);
	}

	/// <summary>
	/// Reloads this puzzle's scene from Scenes.PUZZLE_SCENES under the same pressed guard as the
	/// menu buttons.
	/// </summary>
	private IEnumerator onReplayPressed()
	{
		if (pressed) yield break;
		pressed = true;
		replayBtn.audio.Play();
		yield return StartCoroutine(BlackFader.instance.fadeIn());
		PopupManager.instance.clearMessages();
		object sceneEntry = Scenes.PUZZLE_SCENES[puzzleId];
		string scene = (sceneEntry as string) ?? ((string)RuntimeServices.Coerce(sceneEntry, typeof(string)));
		Application.LoadLevel(scene);
	}

	/// <summary>
	/// Not guarded by pressed; each press rebuilds shareText from null and requests login again.
	/// </summary>
	private void onFacebookPressed()
	{
		facebookBtn.audio.Play();
		print("   ====================== onFacebookPressed()");
		// If both points and bonus are 0 the text stays null; otherwise the localized score and
		// bonus lines are concatenated in that order.
		shareText = null;
		if (pointsToGive != 0)
		{
			shareText = RuntimeServices.op_Addition(shareText, Localizer.getString("share_facebookScore1", (UnityScript.Lang.Array)new string[1] { pointsToGive.ToString() }));
		}
		if (bonusToGive != 0)
		{
			shareText = RuntimeServices.op_Addition(shareText, Localizer.getString("share_facebookScore2", (UnityScript.Lang.Array)new string[1] { bonusToGive.ToString() }));
		}
		// Posting waits until the login callback runs, so shareText must be built before login is
		// requested.
		FacebookOperations.instance.login("onFacebookLoginComplete", gameObject);
	}

	/// <summary>
	/// Called by name through the login request above, and posts the shareText built at press time.
	/// </summary>
	public virtual void onFacebookLoginComplete()
	{
		FacebookOperations.instance.showPostMessageDialogWithOptions(Configuration.FACEBOOK_PAGE, Configuration.APP_NAME, Configuration.FACEBOOK_SHARE_ICON, shareText);
	}

	/// <summary>
	/// Unregisters all four buttons, the Facebook button included even when it was never bound.
	/// </summary>
	public virtual void OnDestroy()
	{
		InteractionUtils.removeObject(replayBtn);
		InteractionUtils.removeObject(facebookBtn);
		InteractionUtils.removeObject(mainMenuBtn);
		InteractionUtils.removeObject(puzzlesMenuBtn);
	}
}
