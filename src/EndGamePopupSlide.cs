/*
 * Builds the result popup shown after a slide puzzle ends. Awake finds the played puzzle and
 * grades its result into a star code; on a win it awards points, saves a better code and grants
 * coins for newly earned stars. Stars held before are drawn half transparent, so animateStars can
 * fade those in and fly the new ones in. Score, bonus and total counters are timed iTween value
 * tweens that call back into this object by method name. The pressed flag lets only one scene
 * change begin, and OnDestroy undoes the button registrations made in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class EndGamePopupSlide : MonoBehaviour
{
	/// <summary>
	/// Zero-based place of the puzzle in its difficulty list, set in Awake; the title shows it plus
	/// one.
	/// </summary>
	public int puzzleLevel;

	private string puzzleId;

	public EndGamePopupType endGamePopupType;

	/// <summary>
	/// Lower is better: graded against target3Stars and target2Stars, and raised to at least 1 on a
	/// win before it is divided by.
	/// </summary>
	public float result;

	public GameObject fireworkPrefab;

	public TextMesh puzzleTitle;

	public TextMesh congratText;

	public TextMesh scoreLabel;

	public TextMesh bonusLabel;

	public TextMesh bonusText;

	public TextMesh scoreText;

	public GameObject replayBtn;

	public GameObject mainMenuBtn;

	public GameObject puzzlesMenuBtn;

	/// <summary>
	/// Ordered star objects; star codes 100, 110 and 111 light the first, all but the last, or all
	/// of them.
	/// </summary>
	public GameObject[] stars;

	public GameObject highscoreSign;

	public AudioClip winSound;

	public AudioClip applause;

	/// <summary>
	/// Entry from SlidePuzzleData.PUZZLE_DATA for the played puzzle; its difMultiplier,
	/// target2Stars, target3Stars and maxZold drive grading and rewards.
	/// </summary>
	private Hashtable puzzleData;

	/// <summary>
	/// Stays 0 unless the game was won; a nonzero value starts the score count-up.
	/// </summary>
	private int pointsToGive;

	/// <summary>
	/// Set only when this win beat the stored points for the puzzle; the highscore sign then
	/// appears after the score count-up.
	/// </summary>
	private bool haveHighscore;

	/// <summary>
	/// Coins for stars newly earned this game, chosen from the digit pattern of resultGain.
	/// </summary>
	private int bonusToGive;

	private bool pressed;

	public EndGamePopupSlide()
	{
	}

	/// <summary>
	/// Everything is decided here, once, when the popup is created. endGamePopupType and result
	/// must already be set on the instance before Awake runs; the played puzzle is the one saved
	/// under "puzzleSelected".
	/// </summary>
	public virtual void Awake()
	{
		puzzleId = PlayerPrefs.GetString("puzzleSelected");
		int difficulty = RuntimeServices.UnboxInt32(((Hashtable)SlidePuzzleData.PUZZLE_DATA[puzzleId])["difficulty"]);
		// The puzzle's difficulty 0 to 3 picks the id list for easy, medium, hard or expert, where
		// its place gives the level number.
		if (difficulty == 0)
		{
			puzzleLevel = System.Array.IndexOf(SlidePuzzleData.PUZZLE_IDS_EASY, puzzleId);
		}
		else
		{
			if (difficulty == 1)
			{
				puzzleLevel = System.Array.IndexOf(SlidePuzzleData.PUZZLE_IDS_MEDIUM, puzzleId);
			}
			else
			{
				if (difficulty == 2)
				{
					puzzleLevel = System.Array.IndexOf(SlidePuzzleData.PUZZLE_IDS_HARD, puzzleId);
				}
				else
				{
					// A difficulty outside 0 to 3 leaves puzzleLevel at the value it held before
					// Awake.
					if (difficulty == 3)
					{
						puzzleLevel = System.Array.IndexOf(SlidePuzzleData.PUZZLE_IDS_EXPERT, puzzleId);
					}
				}
			}
		}
		object data = SlidePuzzleData.PUZZLE_DATA[puzzleId];
		if (!(data is Hashtable))
		{
			data = RuntimeServices.Coerce(data, typeof(Hashtable));
		}
		puzzleData = (Hashtable)data;
		puzzleTitle.font = FontLocalizer.getFont(FontType.Special);
		puzzleTitle.renderer.material = FontLocalizer.getFontColor(
			FontType.Special,
			FontColor.White);
		// The label gets the one-based number, so index 0 reads as level 1.
		puzzleTitle.text = Localizer.getString(
			"resultScreen_levelLabel",
			new string[1] { (puzzleLevel + 1).ToString() });
		scoreLabel.font = FontLocalizer.getFont(FontType.Special);
		scoreLabel.renderer.material = FontLocalizer.getFontColor(
			FontType.Special,
			FontColor.White);
		scoreLabel.text = Localizer.getString("resultScreen_score");
		float difMultiplier = RuntimeServices.UnboxSingle(puzzleData["difMultiplier"]);
		float starsMultiplier = default(float);
		int previousResult = Configuration.resultForPuzzle(puzzleId);
		int newResult = default(int);
		int target2Stars = RuntimeServices.UnboxInt32(puzzleData["target2Stars"]);
		int target3Stars = RuntimeServices.UnboxInt32(puzzleData["target3Stars"]);
		int maxZold = RuntimeServices.UnboxInt32(puzzleData["maxZold"]);
		// Star code digits stand for bronze, silver and gold: result at or below target3Stars
		// gives 111, above it but at or below target2Stars gives 110, anything higher 100.
		// Example: targets 20 and 30 with result 25 give 110 and the silver multiplier.
		if (!(result > target3Stars))
		{
			newResult = 111;
			starsMultiplier = Configuration.STARS_MULTIPLIER_GOLD;
		}
		else
		{
			if (!(result <= target3Stars) && !(result > target2Stars))
			{
				newResult = 110;
				starsMultiplier = Configuration.STARS_MULTIPLIER_SILVER;
			}
			else
			{
				newResult = 100;
				starsMultiplier = Configuration.STARS_MULTIPLIER_BRONZE;
			}
		}
		if (endGamePopupType == EndGamePopupType.Win)
		{
			audio.PlayOneShot(winSound);
			audio.PlayOneShot(applause);
			congratText.font = FontLocalizer.getFont(FontType.Special);
			congratText.renderer.material = FontLocalizer.getFontColor(
				FontType.Special,
				FontColor.Yellow);
			congratText.text = Localizer.getString("endGameCongrats");
			// Raising result to 1 keeps the division below finite and caps that term at
			// POINTS_COEF_2 times difMultiplier.
			if (!(result >= 1))
			{
				result = 1f;
			}
			// Division binds first, so the term is (POINTS_COEF_2 / result) * difMultiplier and a
			// smaller result gives more points; the sum is scaled by POINTS_COEF_3 and truncated
			// to int.
			pointsToGive = (int)((starsMultiplier * Configuration.POINTS_COEF_1 + Configuration.POINTS_COEF_2
				/ result * difMultiplier) * Configuration.POINTS_COEF_3);
			// Only a strict improvement counts; it is saved before the sums below, so they already
			// include this new best.
			if (pointsToGive > Configuration.pointsForPuzzle(puzzleId))
			{
				Configuration.pointsForPuzzle(puzzleId, pointsToGive);
				haveHighscore = true;
				int totalPoints = 0;
				int easyPoints = 0;
				int mediumPoints = 0;
				int hardPoints = 0;
				int expertPoints = 0;
				string id = null;
				// Each id adds its stored points both to its own difficulty sum and to the total,
				// and all five sums are reported.
				IEnumerator easyEnumerator = SlidePuzzleData.PUZZLE_IDS_EASY.GetEnumerator();
				while (easyEnumerator.MoveNext())
				{
					object easyEntry = easyEnumerator.Current;
					if (!(easyEntry is string))
					{
						easyEntry = RuntimeServices.Coerce(easyEntry, typeof(string));
					}
					id = (string)easyEntry;
					easyPoints += Configuration.pointsForPuzzle(id);
					totalPoints += Configuration.pointsForPuzzle(id);
				}
				IEnumerator mediumEnumerator = SlidePuzzleData.PUZZLE_IDS_MEDIUM.GetEnumerator();
				while (mediumEnumerator.MoveNext())
				{
					object mediumEntry = mediumEnumerator.Current;
					if (!(mediumEntry is string))
					{
						mediumEntry = RuntimeServices.Coerce(mediumEntry, typeof(string));
					}
					id = (string)mediumEntry;
					mediumPoints += Configuration.pointsForPuzzle(id);
					totalPoints += Configuration.pointsForPuzzle(id);
				}
				IEnumerator hardEnumerator = SlidePuzzleData.PUZZLE_IDS_HARD.GetEnumerator();
				while (hardEnumerator.MoveNext())
				{
					object hardEntry = hardEnumerator.Current;
					if (!(hardEntry is string))
					{
						hardEntry = RuntimeServices.Coerce(hardEntry, typeof(string));
					}
					id = (string)hardEntry;
					hardPoints += Configuration.pointsForPuzzle(id);
					totalPoints += Configuration.pointsForPuzzle(id);
				}
				IEnumerator expertEnumerator = SlidePuzzleData.PUZZLE_IDS_EXPERT.GetEnumerator();
				while (expertEnumerator.MoveNext())
				{
					object expertEntry = expertEnumerator.Current;
					if (!(expertEntry is string))
					{
						expertEntry = RuntimeServices.Coerce(expertEntry, typeof(string));
					}
					id = (string)expertEntry;
					expertPoints += Configuration.pointsForPuzzle(id);
					totalPoints += Configuration.pointsForPuzzle(id);
				}
				AchievementsAndScoresOperations.instance.reportScore(totalPoints, "total");
				AchievementsAndScoresOperations.instance.reportScore(easyPoints, "easy");
				AchievementsAndScoresOperations.instance.reportScore(mediumPoints, "medium");
				AchievementsAndScoresOperations.instance.reportScore(hardPoints, "hard");
				AchievementsAndScoresOperations.instance.reportScore(expertPoints, "expert");
			}
		}
		// On a loss, or a win worth 0 points, the score shows 0 at once with no animation.
		if (pointsToGive != 0 && endGamePopupType == EndGamePopupType.Win)
		{
			StartCoroutine_Auto(startPointsAnim());
		}
		else
		{
			scoreText.text = "0";
		}
		print(previousResult);
		// Marks the stars held before this game at alpha 0.5; animateStars tests for exactly that
		// value to pick a fade-in over a fly-in. This has to come before animateStars starts,
		// since a coroutine runs up to its first yield at once.
		if (previousResult == 100)
		{
			stars[0].renderer.enabled = true;
			Color color = stars[0].renderer.material.color;
			color.a = 0.5f;
			stars[0].renderer.material.color = color;
		}
		else
		{
			if (previousResult == 110)
			{
				int i = 0;
				while (i < stars.Length - 1)
				{
					stars[i].renderer.enabled = true;
					Color color = stars[i].renderer.material.color;
					color.a = 0.5f;
					stars[i].renderer.material.color = color;
					i++;
				}
			}
			else
			{
				if (previousResult == 111)
				{
					int i = 0;
					while (i < stars.Length)
					{
						stars[i].renderer.enabled = true;
						Color color = stars[i].renderer.material.color;
						color.a = 0.5f;
						stars[i].renderer.material.color = color;
						i++;
					}
				}
			}
		}
		// Subtracting codes leaves a 1 in each digit whose star is new: 100 to 111 gives 11, 110
		// to 111 gives 1. A gain of 0 or less grants no bonus and keeps the stored code.
		int resultGain = newResult - previousResult;
		if (endGamePopupType == EndGamePopupType.Win)
		{
			// The stored code is never lowered here.
			if (resultGain > 0)
			{
				Configuration.resultForPuzzle(puzzleId, newResult);
			}
			// Runs on every win, also when no star is new, so held stars still fade in and pulse.
			StartCoroutine_Auto(animateStars(newResult));
		}
		// Each new-star digit adds its coin factor times maxZold; a gain of 11, for example, gives
		// maxZold * (SILVER_COINS + GOLD_COINS). The bonus is worked out on a loss too but only
		// granted on a win.
		if (resultGain == 111)
		{
			bonusToGive = (int)(maxZold * (Configuration.BRONZE_COINS
				+ Configuration.SILVER_COINS + Configuration.GOLD_COINS));
		}
		else
		{
			if (resultGain == 11)
			{
				bonusToGive = (int)(maxZold * (Configuration.SILVER_COINS + Configuration.GOLD_COINS));
			}
			else
			{
				if (resultGain == 1)
				{
					bonusToGive = (int)(maxZold * Configuration.GOLD_COINS);
				}
				else
				{
					if (resultGain == 10)
					{
						bonusToGive = (int)(maxZold * Configuration.SILVER_COINS);
					}
					else
					{
						if (resultGain == 110)
						{
							bonusToGive = (int)(maxZold * (Configuration.BRONZE_COINS
								+ Configuration.SILVER_COINS));
						}
						else
						{
							if (resultGain == 100)
							{
								bonusToGive = (int)(maxZold * Configuration.BRONZE_COINS);
							}
						}
					}
				}
			}
		}
		if (bonusToGive != 0 && endGamePopupType == EndGamePopupType.Win)
		{
			// Coins are credited here at once; the delayed count-up only displays them.
			Configuration.coins(Configuration.coins() + bonusToGive);
			StartCoroutine_Auto(startBonusAnim());
		}
		else
		{
			bonusText.text = "0";
		}
		// Each button calls the named method on this object when hit through the HUD camera.
		InteractionUtils.addObject(
			replayBtn,
			"onReplayPressed",
			gameObject,
			Utils.getCamera("HudCam"));
		InteractionUtils.addObject(
			mainMenuBtn,
			"onMainMenuBtnPressed",
			gameObject,
			Utils.getCamera("HudCam"));
		InteractionUtils.addObject(
			puzzlesMenuBtn,
			"onPuzzlesMenuBtnPressed",
			gameObject,
			Utils.getCamera("HudCam"));
	}

	/// <summary>
	/// pressed is shared by both menu buttons and replay. It stops a second tap from starting another
	/// fade and scene load.
	/// </summary>
	public virtual IEnumerator onMainMenuBtnPressed()
	{
		if (!pressed)
		{
			pressed = true;
			if (mainMenuBtn.audio)
			{
				mainMenuBtn.audio.Play();
			}
			// The popups are cleared and the scene loaded only after the fade to black has
			// finished.
			yield return StartCoroutine_Auto(BlackFader.instance.fadeIn());
			PopupManager.instance.clearMessages();
			Application.LoadLevel(Scenes.MAIN_MENU);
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
			yield return StartCoroutine_Auto(BlackFader.instance.fadeIn());
			PopupManager.instance.clearMessages();
			Application.LoadLevel(Scenes.PUZZLE_MENU_PRELOADER);
		}
	}

	/// <summary>
	/// Waits 3 seconds, then counts from 0 to pointsToGive over 2 seconds, writing each value
	/// through onPointsUpdate.
	/// </summary>
	private IEnumerator startPointsAnim()
	{
		yield return new WaitForSeconds(3);
		scoreText.audio.Play();
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", pointsToGive,
			"time", 2,
			"easetype", "easeInQuad",
			"onupdate", "onPointsUpdate",
			"oncomplete", "onPointAnimEnd",
			"onCompleteTarget", gameObject));
	}

	private void onPointsUpdate(int newPointsVal)
	{
		scoreText.text = newPointsVal.ToString();
	}

	/// <summary>
	/// Runs after the score count-up ends, so the highscore sign and the total only appear once the
	/// score has finished.
	/// </summary>
	private void onPointAnimEnd()
	{
		if (haveHighscore)
		{
			startHighscoreSignAnim();
		}
		startTotalAnim();
	}

	/// <summary>
	/// MoveFrom and ScaleFrom start the sign at the given offset and 5x scale and ease it into its
	/// placed position and size.
	/// </summary>
	private void startHighscoreSignAnim()
	{
		highscoreSign.renderer.enabled = true;
		iTween.MoveFrom(
			highscoreSign,
			iTween.Hash(
				"x", -4,
				"y", 15,
				"time", 0.5f,
				"easetype", "easeInQuint"));
		iTween.ScaleFrom(
			highscoreSign,
			iTween.Hash(
				"x", 5,
				"y", 5,
				"time", 0.5f,
				"easetype", "easeInQuint"));
	}

	/// <summary>
	/// Code 100 handles only the first star, 110 all but the last and 111 all of them, 0.3 seconds
	/// apart; any other code does nothing.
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
				StartCoroutine_Auto(beginNewStarAnim(stars[0]));
			}
			break;
		case 110:
			int i = 0;
			while (i < stars.Length - 1)
			{
				if (stars[i].renderer.material.color.a == 0.5f)
				{
					beginStarFadeAnim(stars[i]);
				}
				else
				{
					StartCoroutine_Auto(beginNewStarAnim(stars[i]));
				}
				yield return new WaitForSeconds(0.3f);
				i++;
			}
			break;
		case 111:
			int j = 0;
			while (j < stars.Length)
			{
				if (stars[j].renderer.material.color.a == 0.5f)
				{
					beginStarFadeAnim(stars[j]);
				}
				else
				{
					StartCoroutine_Auto(beginNewStarAnim(stars[j]));
				}
				yield return new WaitForSeconds(0.3f);
				j++;
			}
			break;
		default:
			yield break;
		}
	}

	/// <summary>
	/// Chain for a star held before: alpha goes to 1 over 1 second, then onStarFadedIn and
	/// onStarScaledUp pulse its scale.
	/// </summary>
	private void beginStarFadeAnim(GameObject star)
	{
		iTween.FadeTo(star, iTween.Hash(
			"alpha", 1,
			"time", 1,
			"easetype", "easeInQuint",
			"oncomplete", "onStarFadedIn",
			"oncompleteparams", star,
			"onCompleteTarget", gameObject));
	}

	private void onStarFadedIn(GameObject star)
	{
		// Scales to 1.2 times the current size; onStarScaledUp then divides by 1.2, which returns
		// the star to its starting scale.
		iTween.ScaleTo(star, iTween.Hash(
			"x", star.transform.localScale.x * 1.2f,
			"y", star.transform.localScale.y * 1.2f,
			"time", 0.3f,
			"easetype", "linear",
			"oncomplete", "onStarScaledUp",
			"oncompleteparams", star,
			"onCompleteTarget", gameObject));
	}

	private void onStarScaledUp(GameObject star)
	{
		iTween.ScaleTo(star, iTween.Hash(
			"x", star.transform.localScale.x / 1.2f,
			"y", star.transform.localScale.y / 1.2f,
			"time", 0.3f,
			"easetype", "linear"));
	}

	/// <summary>
	/// Shows a newly earned star at full alpha and flies, spins and shrinks it in from the given
	/// values over 2 seconds; the 2 second shake delay and the wait below both fall on its arrival.
	/// </summary>
	private IEnumerator beginNewStarAnim(GameObject star)
	{
		star.renderer.enabled = true;
		Color color = star.renderer.material.color;
		color.a = 1f;
		star.renderer.material.color = color;
		iTween.MoveFrom(star, iTween.Hash(
			"x", 0,
			"y", 18,
			"z", -13,
			"time", 2,
			"easetype", "easeInQuint"));
		iTween.RotateFrom(star, iTween.Hash(
			"x", 0,
			"y", 180,
			"z", 180,
			"time", 2,
			"easetype", "easeInQuint"));
		iTween.ScaleFrom(star, iTween.Hash(
			"x", 5,
			"y", 5,
			"time", 2,
			"easetype", "easeInQuint"));
		iTween.ShakePosition(
			Utils.getCamera("HudCam").gameObject,
			iTween.Hash(
				"time", 0.1f,
				"x", 0.3f,
				"y", 0.5f,
				"delay", 2));
		yield return new WaitForSeconds(2);
		star.audio.Play();
		// The firework spawns one unit behind the star on z.
		UnityEngine.Object.Instantiate(
			fireworkPrefab,
			new Vector3(
				star.transform.position.x,
				star.transform.position.y,
				star.transform.position.z + 1),
			Quaternion.identity);
	}

	/// <summary>
	/// Adds up the stored points of every puzzle in all four lists, which already hold this game's
	/// best, and counts from 0 to that total over 2 seconds.
	/// </summary>
	private void startTotalAnim()
	{
		int total = 0;
		string id = null;
		IEnumerator easyEnumerator = SlidePuzzleData.PUZZLE_IDS_EASY.GetEnumerator();
		while (easyEnumerator.MoveNext())
		{
			object easyEntry = easyEnumerator.Current;
			if (!(easyEntry is string))
			{
				easyEntry = RuntimeServices.Coerce(easyEntry, typeof(string));
			}
			id = (string)easyEntry;
			total += Configuration.pointsForPuzzle(id);
		}
		IEnumerator mediumEnumerator = SlidePuzzleData.PUZZLE_IDS_MEDIUM.GetEnumerator();
		while (mediumEnumerator.MoveNext())
		{
			object mediumEntry = mediumEnumerator.Current;
			if (!(mediumEntry is string))
			{
				mediumEntry = RuntimeServices.Coerce(mediumEntry, typeof(string));
			}
			id = (string)mediumEntry;
			total += Configuration.pointsForPuzzle(id);
		}
		IEnumerator hardEnumerator = SlidePuzzleData.PUZZLE_IDS_HARD.GetEnumerator();
		while (hardEnumerator.MoveNext())
		{
			object hardEntry = hardEnumerator.Current;
			if (!(hardEntry is string))
			{
				hardEntry = RuntimeServices.Coerce(hardEntry, typeof(string));
			}
			id = (string)hardEntry;
			total += Configuration.pointsForPuzzle(id);
		}
		IEnumerator expertEnumerator = SlidePuzzleData.PUZZLE_IDS_EXPERT.GetEnumerator();
		while (expertEnumerator.MoveNext())
		{
			object expertEntry = expertEnumerator.Current;
			if (!(expertEntry is string))
			{
				expertEntry = RuntimeServices.Coerce(expertEntry, typeof(string));
			}
			id = (string)expertEntry;
			total += Configuration.pointsForPuzzle(id);
		}
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", total,
			"time", 2,
			"easetype", "easeInQuad",
			"onupdate", "onTotalUpdate",
			"onCompleteTarget", gameObject,
			"oncomplete", "onTotalComplete"));
	}

	private void onTotalUpdate(int newTotalVal)
	{
	}

	private void onTotalComplete()
	{
	}

	/// <summary>
	/// Does nothing if a button already started a scene change; otherwise it fades out and reloads
	/// the scene that is loaded now.
	/// </summary>
	private IEnumerator onReplayPressed()
	{
		if (pressed) yield break;
		pressed = true;
		replayBtn.audio.Play();
		yield return StartCoroutine_Auto(BlackFader.instance.fadeIn());
		PopupManager.instance.clearMessages();
		object sceneEntry = Scenes.PUZZLE_SCENES[puzzleId];
		if (!(sceneEntry is string))
		{
			sceneEntry = RuntimeServices.Coerce(sceneEntry, typeof(string));
		}
		string scene = (string)sceneEntry;
		Application.LoadLevel(Application.loadedLevelName);
	}

	/// <summary>
	/// Waits 5 seconds, after the score's 3, then counts the bonus up with a + prefix and ends with
	/// a firework at the bonus label.
	/// </summary>
	private IEnumerator startBonusAnim()
	{
		yield return new WaitForSeconds(5);
		bonusText.audio.Play();
		iTween.ValueTo(gameObject, iTween.Hash(
			"from", 0,
			"to", bonusToGive,
			"time", 2,
			"easetype", "easeInQuad",
			"onupdate", "onBonusUpdate",
			"onCompleteTarget", gameObject,
			"oncomplete", "onBonusComplete"));
	}

	private void onBonusUpdate(int newBonusVal)
	{
		bonusText.text = "+" + newBonusVal.ToString();
	}

	private void onBonusComplete()
	{
		UnityEngine.Object.Instantiate(
			fireworkPrefab,
			new Vector3(
				bonusText.transform.position.x,
				bonusText.transform.position.y,
				bonusText.transform.position.z + 1),
			Quaternion.identity);
	}

	/// <summary>
	/// Undoes the three registrations made in Awake.
	/// </summary>
	public virtual void OnDestroy()
	{
		InteractionUtils.removeObject(replayBtn);
		InteractionUtils.removeObject(mainMenuBtn);
		InteractionUtils.removeObject(puzzlesMenuBtn);
	}
}
