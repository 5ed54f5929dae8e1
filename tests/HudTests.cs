/*
 * Exercises the in-puzzle HUD and the popups around it in loaded scenes. This covers the countdown
 * clock with its tick and red warning, the pause menu's buttons, and the slide puzzle's clock and
 * sun. It also covers message and yes/no popups, coin labels, and the help and share popups that
 * fill the mail and SMS composers. PuzzleHud loads a puzzle scene, adds the HUD, and gives it a
 * looping tick clip and the puzzle id. Pause opens the pause menu from the HUD's button. Time
 * moves only through Host.Step and Host.Run, so each check comes after enough frames for the HUD
 * to catch up.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HudTests : WorldTest
{
	/// <summary>The puzzle's scene loaded as the menus load it, then what it holds besides the puzzle: the HUD.</summary>
	static GameHudScript PuzzleHud(string id)
	{
		Kit.Catalogues();
		Application.LoadLevel((string)Scenes.PUZZLE_SCENES[id]);
		Kit.Cameras();
		Kit.Services();
		GameHudScript hud = Kit.Hud();
		hud.audio.clip = AudioClip.Create("tick", 1);
		// A looping clip lets the tests see the tick start and stop through audio.isPlaying.
		hud.audio.loop = true;
		hud.setPuzzleId(id);
		Host.Step();
		return hud;
	}

	static PauseMenu OpenMenu() => Object.FindObjectOfType<PauseMenu>();

	[Fact]
	public void HudCountsDownTicksTurnsRedAndStopsAtTheLimit()
	{
		GameHudScript hud = PuzzleHud("BallDrop1");   // 120 s
		Assert.Equal("02:00", hud.clockText.text);
		Host.Run(5);
		Assert.Equal("01:55", hud.clockText.text);
		// At 109 s, with 11 s left, there is no tick and the clock keeps its plain font.
		Host.Run(104);
		Assert.False(hud.audio.isPlaying);
		Assert.NotSame(hud.redFontMat, hud.clockText.renderer.sharedMaterial);
		// One second later, at 10 s left, the tick starts and the clock turns red.
		Host.Run(1);
		Assert.Equal("00:10", hud.clockText.text);
		Assert.True(hud.audio.isPlaying);
		Assert.Same(hud.redFontMat, hud.clockText.renderer.sharedMaterial);
		// Running well past the limit leaves 00:00, getSeconds capped at the 120 s limit, and the
		// tick silenced.
		Host.Run(15);
		Assert.Equal("00:00", hud.clockText.text);
		Assert.Equal(120, hud.GetComponent<Clock>().getSeconds());
		Assert.False(hud.audio.isPlaying);

		Kit.Tap(hud.pauseBtn);
		Host.Step();
		Assert.Equal("BallDrop1", OpenMenu().puzzleId);
	}

	static PauseMenu Pause(string id)
	{
		GameHudScript hud = PuzzleHud(id);
		// The menu's help opens InfoMenu, so the prefab is given a preview before the button makes
		// the menu.
		hud.PauseMenuPrefab.GetComponent<PauseMenu>().InfoMenu = Kit.PreviewPrefab();
		Kit.Tap(hud.pauseBtn);
		Host.Step();
		return OpenMenu();
	}

	[Fact]
	public void PauseMenuStopsTheClockAndItsButtonsResumeReplayLeaveToggleSoundAndShowHelp()
	{
		PauseMenu menu = Pause("BallDrop1");
		Clock clock = Object.FindObjectOfType<Clock>();
		int seconds = clock.getSeconds();
		Host.Run(3);
		// While paused, three seconds pass without the clock moving.
		Assert.Equal(seconds, clock.getSeconds());

		menu.onSoundPressed();
		Assert.False(Configuration.soundIsOn());
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(menu.SoundOff.activeSelf);
		menu.onSoundPressed();
		Assert.True(Configuration.soundIsOn());
		Assert.Equal(1f, AudioListener.volume);

		menu.onHelpPressed();
		PuzzlePreviewPopup help = Object.FindObjectOfType<PuzzlePreviewPopup>();
		Assert.Equal("BallDrop1", help.puzzleId);
		Assert.Equal(Localizer.getString("BallDrop1"), help.LevelNameText.text);
		Assert.Same(menu.transform, help.transform.parent);
		Host.Run(3);

		menu.onResumePressed();
		Host.Step();
		Assert.Null(OpenMenu());
		Host.Run(2);
		// Only the two running seconds are added, not the ones spent paused or in help.
		Assert.Equal(seconds + 2, clock.getSeconds());

		menu = Pause("BallDrop1");
		int asked = Application.levelsRequested.Count;
		menu.onReplayPressed();
		// Replay requests exactly one level: the puzzle's own scene.
		Assert.Equal(new[] { (string)Scenes.PUZZLE_SCENES["BallDrop1"] }, Application.levelsRequested.Skip(asked));
		Pause("BallDrop1").onBackToMenuPressed();
		Assert.Equal(Scenes.NEW_PUZZLES_MENU, Application.loadedLevelName);
	}

	[Fact]
	public void SlidePuzzleHudAndSunRunOnTheSlideTimeLimit()
	{
		Kit.Catalogues();
		Application.LoadLevel("SlideMeOut");
		Kit.Cameras();
		Kit.Services();
		Kit.SunPath();
		GameHudScript hud = Kit.Hud();
		GameBackgroundEffect background = Kit.Background();
		// As SlideMeOutGameplay starts: smo_easy_01 has 90 s.
		hud.setSlidePuzzleId("smo_easy_01");
		background.setSlidePuzzleId("smo_easy_01");

		Host.Run(30);
		Assert.Equal(30, hud.GetComponent<Clock>().getSeconds());
		// The label is read one frame after the clock reaches 30, hence the extra step.
		Host.Step();
		Assert.Equal("01:00", hud.clockText.text);
		Assert.InRange(background.sun.transform.position.x, -4f, 4f);
		Host.Run(61);
		Assert.Equal("00:00", hud.clockText.text);
		// Midway the sun is anywhere from -4 to 4 on x; at the limit it rests at x = 5.
		Assert.Equal(new Vector3(5, 0, 0), background.sun.transform.position);
	}

	/// <summary>What a puzzle hands its popups' answers to.</summary>
	class Answers : MonoBehaviour
	{
		public readonly List<string> got = new List<string>();
		/// <summary>
		/// The popups are handed these method names as strings, so renaming a method breaks its
		/// answer.
		/// </summary>
		void ok() => got.Add("ok");
		void yes() => got.Add("yes");
		void no() => got.Add("no");
	}

	[Fact]
	public void MessageAndYesNoPopupsAnswerTheirTargetAndHoldPuzzleInputUntilCleared()
	{
		PuzzleHud("BallDrop1");
		Answers answers = new GameObject("Puzzle").AddComponent<Answers>();
		PopupManager popups = PopupManager.instance;
		MessagePopup message = popups.showMessage("Well done", "ok", answers.gameObject, false).GetComponent<MessagePopup>();
		YesNoPopup question = popups.showYesNoMessage("Again?", "yes", "no", answers.gameObject, false).GetComponent<YesNoPopup>();
		Assert.Equal(("Well done", "Again?"), (message.textField.text, question.textField.text));
		Assert.True(PopupManager.isPopupActive());

		Kit.Escape();
		// While a popup is open, Escape does not open the pause menu.
		Assert.Null(OpenMenu());
		Kit.Tap(message.okButton);
		Kit.Tap(question.noButton);
		Kit.Tap(question.yesButton);
		// Answers arrive in tap order, each to the method named for that button.
		Assert.Equal(new[] { "ok", "no", "yes" }, answers.got);

		popups.clearMessages();
		// Clearing takes a frame to remove the popups. After that, Escape opens the pause menu
		// again.
		Host.Step();
		Assert.False(PopupManager.isPopupActive());
		Assert.Null(Object.FindObjectOfType<MessagePopup>());
		Assert.Null(Object.FindObjectOfType<YesNoPopup>());
		Kit.Escape();
		Assert.NotNull(OpenMenu());
	}

	[Fact]
	public void CoinLabelsShowTheBalanceAndFollowIt()
	{
		Kit.PuzzleScene();
		Configuration.coins(250);
		CoinsUpdate label = Kit.Live("Coins", typeof(CoinsUpdate)).GetComponent<CoinsUpdate>();
		CoinsUpdateNew uiLabel = Kit.Live("CoinsNew", typeof(CoinsUpdateNew)).GetComponent<CoinsUpdateNew>();
		Host.Step();
		Assert.Equal(("250", "250"), (label.textMesh.text, uiLabel.text.text));

		Configuration.coins(12500);
		// The labels pick up a new balance on the next frame without being told.
		Host.Step();
		Assert.Equal(("12500", "12500"), (label.textMesh.text, uiLabel.text.text));
		// The coin sits just left of the (now wider) number.
		Assert.Equal(label.textMesh.renderer.bounds.min.x - label.coin.renderer.bounds.extents.x, label.coin.transform.position.x, 4);
	}

	[Fact]
	public void HelpPopupsTurnTheirThreePagesAndMailFeedbackWithTheAppNameAndVersion()
	{
		Kit.PuzzleScene();
		// The old help: a button that slides in, then opens the popup on a tap; Escape closes it.
		GameObject button = Kit.Build("HelpButton", typeof(HelpPopupShow), typeof(BoxCollider));
		button.GetComponent<HelpPopupShow>().helpPopupPrefab = Kit.Prefab("HelpPopup", typeof(HelpPopupScript));
		button.SetActive(true);
		// The button needs about a second to slide in before it can be tapped.
		Host.Run(1.1f);
		Kit.Tap(button, Kit.MainCamera);
		Host.Run(0.5f);
		HelpPopupScript old = Object.FindObjectOfType<HelpPopupScript>();
		Assert.Equal(Localizer.getString("helpPage1"), old.contentText.text);
		Kit.Tap(old.nextButton);
		Kit.Tap(old.nextButton);
		// With three pages, two taps reach the last one, and this third tap changes nothing. That
		// is why a single prev returns helpPage2.
		Kit.Tap(old.nextButton);
		Assert.Equal(("Version 3.6. Tell us what you think!", false), (old.contentText.text, old.nextButton.renderer.enabled));
		Kit.Tap(old.prevButton);
		Assert.Equal(Localizer.getString("helpPage2"), old.contentText.text);
		Kit.Tap(old.feedBackButton);

		Kit.Escape();
		Assert.Null(Object.FindObjectOfType<HelpPopupScript>());

		// The new help (uGUI).
		HelpPrefab help = Kit.Live("Help", typeof(HelpPrefab)).GetComponent<HelpPrefab>();
		Host.Step();
		// On the first page there is no left arrow, a right arrow, and no Restore.
		Assert.Equal((Localizer.getString("helpPage1"), false, true, false), (help.DescriptionText.text, help.LeftArrow.activeSelf, help.RightArrow.activeSelf, help.Restore.activeSelf));
		help.nextPageHandler();
		help.nextPageHandler();
		help.nextPageHandler();
		Assert.Equal(("Version 3.6. Tell us what you think!", true, false), (help.DescriptionText.text, help.LeftArrow.activeSelf, help.RightArrow.activeSelf));
		help.prevPageHandler();
		Assert.Equal(Localizer.getString("helpPage2"), help.DescriptionText.text);
		help.feedbackHandler();

		// One mail came from each help popup's feedback button.
		Assert.Equal(2, Prime31.EtceteraAndroid.emailComposers.Count);
		foreach (var mail in Prime31.EtceteraAndroid.emailComposers)
		{
			Assert.Equal(Configuration.APP_NAME + " Feedback", mail.subject);
			Assert.Contains("App version: 3.6\n", mail.text);
		}
	}

	[Fact]
	public void SharePopupsMailAndTextTheWholeStoreLink()
	{
		Kit.PuzzleScene();
		string body = "Try these puzzles: https://play.google.com/store/apps/details?id=" + Configuration.BUNDLE_INDENTIFIER;
		SharePrefab share = Kit.Live("Share", typeof(SharePrefab)).GetComponent<SharePrefab>();
		Host.Step();
		Assert.Equal("Share", share.ShareLabel.text);
		share.onMail();
		share.onSms();

		PopupManager.instance.sharePopupPrefab = Kit.Prefab("SharePopup", typeof(SharePopupScript));
		PopupManager.instance.hudCam = Kit.HudCam;
		PopupManager.instance.showSharePopup();
		SharePopupScript old = Object.FindObjectOfType<SharePopupScript>();
		Kit.Tap(old.mailButton);
		Kit.Tap(old.smsButton);

		// Each mail has an empty first field, the same subject and the full body, with the flag
		// false.
		Assert.Equal(new[] { ("", "A puzzle collection", body, false), ("", "A puzzle collection", body, false) }, Prime31.EtceteraAndroid.emailComposers);
		Assert.Equal(new[] { body, body }, Prime31.EtceteraAndroid.smsComposers);

		// Without an SMS composer the old popup hides its SMS button and the mail button stands alone.
		Kit.Tap(old.closeButton);
		// The closed popup needs a frame to go before the next FindObjectOfType looks.
		Host.Step();
		Prime31.EtceteraAndroid.smsComposerAvailable = false;
		PopupManager.instance.showSharePopup();
		old = Object.FindObjectOfType<SharePopupScript>();
		Assert.False(old.smsButton.activeSelf);
		Assert.Equal(0.0245f, old.mailButton.transform.position.x);
	}
}
