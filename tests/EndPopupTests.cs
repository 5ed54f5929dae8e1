/*
 * Drives the classic and slide end-of-puzzle popups in a loaded puzzle scene and checks what a
 * finish records. The checks cover the stored result and points, the coins paid, the scores sent
 * to the leaderboards, and the passed count with its actions. Scene loads the level and readies
 * the popup prefabs. End and SlideEnd clear any open popup and open a fresh one. Time moves only
 * through Host.Run, so the popup's counters are read only after they have had time to count up.
 * The button tests tap the popup and check the next loaded scene and the interstitial count.
 */
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

public class EndPopupTests : WorldTest
{
	const string Board = "YOUR_LEADERBOARD_ID";   // the "total" board's id on the Play services
	static string BallDrop => (string)Scenes.PUZZLE_SCENES["BallDrop1"];

	/// <summary>A puzzle scene (loaded as the menus load it) with what it holds besides the puzzle.</summary>
	static void Scene(string level)
	{
		Kit.Catalogues();
		Application.LoadLevel(level);
		Kit.Cameras();
		Kit.Services();
		// The counters play their own count-up sound.
		EndGamePopup end = PopupManager.instance.endGamePopupPrefab.GetComponent<EndGamePopup>();
		EndGamePopupSlide slide = PopupManager.instance.endGamePopupSlidePrefab.GetComponent<EndGamePopupSlide>();
		foreach (TextMesh counter in new[] { end.scoreText, end.bonusText, slide.scoreText, slide.bonusText })
			counter.gameObject.AddComponent<AudioSource>();
		// Shown only when earned.
		foreach (GameObject hidden in new[] { end.highscoreSign, end.facebookBtn, slide.highscoreSign })
			hidden.renderer.enabled = false;
	}

	/// <summary>The classic end popup as a puzzle opens it, any earlier one cleared first.</summary>
	static EndGamePopup End(string id, EndGamePopupType type, int seconds)
	{
		PopupManager.instance.clearMessages();
		// The frame between clearing and showing lets the cleared popup go, so FindObjectOfType
		// below returns the new popup, not an earlier one.
		Host.Step();
		PopupManager.instance.showEndGamePopup(id, type, seconds);
		return Object.FindObjectOfType<EndGamePopup>();
	}

	/// <summary>The slide end popup as SlideMeOutGameplay opens it: the played id saved, then the popup.</summary>
	static EndGamePopupSlide SlideEnd(string id, EndGamePopupType type, int seconds)
	{
		PopupManager.instance.clearMessages();
		Host.Step();
		// showSlideEndGamePopup is given no id, so the results the tests read under the played id
		// come via this saved preference, which must be set first.
		PlayerPrefs.SetString("puzzleSelected", id);
		PopupManager.instance.showSlideEndGamePopup(type, seconds);
		return Object.FindObjectOfType<EndGamePopupSlide>();
	}

	[Fact]
	public void ClassicWinGradesSavesPaysReportsAndCountsThePass()
	{
		Scene(BallDrop);
		Configuration.coins(500);
		// BallDrop1: gold at 40 s, silver at 80 s, limit 120 s, difficulty 1.0, 100 Zold.
		EndGamePopup popup = End("BallDrop1", EndGamePopupType.Win, 40);

		Assert.True(PopupManager.isPopupActive());
		Assert.Equal("Congratulations!", popup.congratText.text);
		Assert.True(popup.facebookBtn.renderer.enabled);
		Assert.Equal(Localizer.getString("BallDrop1"), popup.puzzleTitle.text);
		Assert.Equal(111, Configuration.resultForPuzzle("BallDrop1"));
		// The bracket is 425.5 + 800 = 1225.5, and the stored points keep 1225, dropping the half.
		Assert.Equal(1225, Configuration.pointsForPuzzle("BallDrop1"));   // (3.7·115 + 80·10)·1.0
		// 500 to start plus the puzzle's 100 Zold for gold.
		Assert.Equal(600, Configuration.coins());
		Assert.Equal(new[] { (Board, 1225L) }, PlayGameServices.scores);
		Assert.Equal(1, Configuration.puzzlesPassed());
		// One pass completes only the first pass action. The two-pass action needs another win.
		Assert.True(Configuration.actionCompleted(Actions.ONE_PUZZLE_PASSED));
		Assert.False(Configuration.actionCompleted(Actions.TWO_PUZZLES_PASSED));

		// By 5.5 s the score counter has finished and the highscore sign, hidden by Scene, is on.
		// The bonus counter needs until 8 s.
		Host.Run(5.5f);
		Assert.Equal("1225", popup.scoreText.text);
		Assert.True(popup.highscoreSign.renderer.enabled);
		Host.Run(2.5f);
		Assert.Equal("+100", popup.bonusText.text);
	}

	[Fact]
	public void ClassicGradingEdgesPayOnlyNewStarsAndKeepTheBest()
	{
		Scene(BallDrop);
		End("BallDrop1", EndGamePopupType.Win, 81);   // over targetSilver: bronze
		// Bronze pays 20 coins from an empty balance.
		Assert.Equal((100, 562, 20), (Configuration.resultForPuzzle("BallDrop1"), Configuration.pointsForPuzzle("BallDrop1"), Configuration.coins()));
		End("BallDrop1", EndGamePopupType.Win, 80);   // exactly targetSilver: silver, its coins only
		// Silver brings the total paid to 50, so only 30 more are added, and 699 points replace
		// 562.
		Assert.Equal((110, 699, 50), (Configuration.resultForPuzzle("BallDrop1"), Configuration.pointsForPuzzle("BallDrop1"), Configuration.coins()));
		// A second win of the same puzzle completes the two-pass action, so passes are counted per
		// win, not per distinct puzzle.
		Assert.True(Configuration.actionCompleted(Actions.TWO_PUZZLES_PASSED));
		End("BallDrop1", EndGamePopupType.Win, 40);   // exactly targetGold: gold, its coins only
		Assert.Equal((111, 1225, 100), (Configuration.resultForPuzzle("BallDrop1"), Configuration.pointsForPuzzle("BallDrop1"), Configuration.coins()));

		EndGamePopup replay = End("BallDrop1", EndGamePopupType.Win, 41);   // a worse replay: silver
		// 41 s is a silver time, worse than the stored gold, so result, points and coins stay as
		// they were.
		Assert.Equal((111, 1225, 100), (Configuration.resultForPuzzle("BallDrop1"), Configuration.pointsForPuzzle("BallDrop1"), Configuration.coins()));
		// Each of the three improving wins sent a score. The worse replay sent none.
		Assert.Equal(new long[] { 562, 699, 1225 }, PlayGameServices.scores.Select(s => s.score));
		Assert.Equal("0", replay.bonusText.text);
		Host.Run(8);
		// The popup shows the replay's own 1089 points, with a zero bonus and no highscore sign,
		// while 1225 stays stored.
		Assert.Equal("1089", replay.scoreText.text);
		Assert.False(replay.highscoreSign.renderer.enabled);
		// Four wins, the replay included, count four passes.
		Assert.Equal(4, Configuration.puzzlesPassed());
	}

	[Fact]
	public void ClassicTimeFailAndFailSaveAndPayNothing()
	{
		Scene(BallDrop);
		Configuration.coins(500);
		EndGamePopup popup = End("BallDrop1", EndGamePopupType.TimeFail, 120);
		Assert.Equal("Time is up!", popup.congratText.text);
		popup = End("BallDrop1", EndGamePopupType.Fail, 30);
		Assert.Equal("Try again!", popup.congratText.text);
		Assert.False(popup.facebookBtn.renderer.enabled);
		Host.Run(8);
		Assert.Equal(("0", "0"), (popup.scoreText.text, popup.bonusText.text));
		// Neither failure stores a result or points, pays coins or counts a pass, and no score is
		// sent.
		Assert.Equal((0, 0, 500, 0), (Configuration.resultForPuzzle("BallDrop1"), Configuration.pointsForPuzzle("BallDrop1"), Configuration.coins(), Configuration.puzzlesPassed()));
		Assert.Empty(PlayGameServices.scores);
	}

	[Fact]
	public void ClassicButtonsReplayOrLeaveWithAnInterstitialUnlessAdsAreRemoved()
	{
		Scene(BallDrop);
		Kit.Tap(End("BallDrop1", EndGamePopupType.Win, 40).replayBtn);
		Host.Run(1);
		// The last two requested levels are the one Scene loaded and the one replay asked for: the
		// same puzzle scene.
		Assert.Equal(new[] { BallDrop, BallDrop }, Application.levelsRequested.Skip(Application.levelsRequested.Count - 2));

		Scene(BallDrop);
		Kit.Tap(End("BallDrop1", EndGamePopupType.Fail, 40).mainMenuBtn);
		Assert.Equal(1, HZInterstitialAd.shows);
		Host.Run(1);
		Assert.Equal(Scenes.NEW_MAIN_MENU, Application.loadedLevelName);

		Scene(BallDrop);
		Configuration.adsRemoved(true);
		Kit.Tap(End("BallDrop1", EndGamePopupType.Win, 40).puzzlesMenuBtn);
		Host.Run(1);
		Assert.Equal(Scenes.NEW_PUZZLES_MENU, Application.loadedLevelName);
		// The count still stands at the 1 from the second tap, so with ads removed no further
		// interstitial was shown.
		Assert.Equal(1, HZInterstitialAd.shows);
	}

	[Fact]
	public void SlideWinIsGradedSavedAndPaidUnderThePlayedPuzzle()
	{
		Scene("SlideMeOut");
		Configuration.coins(500);
		// smo_medium_03: 3 stars at 40 s, 2 stars at 80 s, difficulty 1.5, 75 Zold; third of the medium list.
		EndGamePopupSlide popup = SlideEnd("smo_medium_03", EndGamePopupType.Win, 40);

		Assert.Equal("Level 3", popup.puzzleTitle.text);
		Assert.Equal(111, Configuration.resultForPuzzle("smo_medium_03"));
		// 10 / 40 · 1.5 is 0.375, so the bracket is 425.875 and the points are 4258.75, stored as
		// 4258.
		Assert.Equal(4258, Configuration.pointsForPuzzle("smo_medium_03"));   // (3.7·115 + 10 / 40·1.5)·10
		Assert.Equal(0, Configuration.pointsForPuzzle(SlidePuzzleData.PUZZLE_IDS_EASY[0]));
		Assert.Equal(575, Configuration.coins());
		// total, easy, medium, hard, expert
		Assert.Equal(new long[] { 4258, 0, 4258, 0, 0 }, PlayGameServices.scores.Select(s => s.score));
		Assert.Equal(new[] { Board, "YOUR_EASY_LEADERBOARD_ID", "YOUR_MEDIUM_LEADERBOARD_ID", "YOUR_HARD_LEADERBOARD_ID", "YOUR_EXPERT_LEADERBOARD_ID" },
			PlayGameServices.scores.Select(s => s.leaderboardId));
		Host.Run(5.5f);
		Assert.Equal("4258", popup.scoreText.text);
		Host.Run(2.5f);
		Assert.Equal("+75", popup.bonusText.text);

		// 80 s earns two stars, worse than the stored three, so nothing is stored or paid.
		SlideEnd("smo_medium_03", EndGamePopupType.Win, 80);   // 2 stars: nothing new
		Assert.Equal((111, 4258, 575), (Configuration.resultForPuzzle("smo_medium_03"), Configuration.pointsForPuzzle("smo_medium_03"), Configuration.coins()));
	}

	[Fact]
	public void SlideButtonsReplayTheSceneOrLeaveForTheMenus()
	{
		Scene("SlideMeOut");
		Kit.Tap(SlideEnd("smo_easy_02", EndGamePopupType.Win, 20).replayBtn);
		Host.Run(1);
		Assert.Equal(new[] { "SlideMeOut", "SlideMeOut" }, Application.levelsRequested.Skip(Application.levelsRequested.Count - 2));

		Scene("SlideMeOut");
		Kit.Tap(SlideEnd("smo_easy_02", EndGamePopupType.Win, 20).mainMenuBtn);
		Host.Run(1);
		// The slide popup leaves for MAIN_MENU and PUZZLE_MENU_PRELOADER, not the NEW_ scenes the
		// classic popup loads.
		Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);

		Scene("SlideMeOut");
		Kit.Tap(SlideEnd("smo_easy_02", EndGamePopupType.Win, 20).puzzlesMenuBtn);
		Host.Run(1);
		Assert.Equal(Scenes.PUZZLE_MENU_PRELOADER, Application.loadedLevelName);
	}
}
