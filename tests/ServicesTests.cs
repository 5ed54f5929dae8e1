/*
 * Drives the game's service integrations through scripted platform calls and events, and checks
 * what reaches the player and the platform. The integrations covered are the Facebook button and
 * end-of-game share, the leaderboard, interstitial adverts, the video reward, the push token
 * upload and the weekly deep-link reward. Each test builds only the scene objects it needs with
 * Kit, then advances simulated frames and time with Host. It then reads the counters and recorded
 * calls kept by classes such as FacebookAndroid, Heyzap.HZInterstitialAd, VungleAndroid and
 * PlayGameServices. Outside state such as a Configuration URL is saved and put back in the test
 * itself, because these values are static and would otherwise carry into later tests.
 */
using System;
using System.Linq;
using System.Text.Json;
using Prime31;
using UnityEngine;
using Xunit;

public class ServicesTests : WorldTest
{
	/// <summary>
	/// Time value the loopback time server replies with in the deep-link tests; it is also the base
	/// for the six-days-earlier timestamp.
	/// </summary>
	const int ServerNow = 1781000000;

	/// <summary>
	/// Returns the live MessagePopup, or null when none is shown, so tests can assert both that a
	/// popup appeared and that none did.
	/// </summary>
	static MessagePopup Message() => UnityEngine.Object.FindObjectOfType<MessagePopup>();

	/// <summary>A puzzle scene with the Facebook service object and the main menu's Facebook button, its entrance animation done.</summary>
	static MainMenuFacebook FacebookMenu()
	{
		Kit.PuzzleScene();
		Kit.Live("Facebook", typeof(FacebookOperations));
		MainMenuFacebook button = Kit.Live("FacebookButton", typeof(MainMenuFacebook), typeof(BoxCollider)).GetComponent<MainMenuFacebook>();
		// Three seconds of simulated time let the button finish its entrance animation before any
		// tap reaches it.
		Host.Run(3f);
		return button;
	}

	// ---- 1. Facebook ----

	[Fact]
	public void MainMenuFacebookLogsInPaysTheFirstTimeAndOpensThePage()
	{
		MainMenuFacebook button = FacebookMenu();
		// The coin marker is shown while the first-login reward is still unpaid.
		Assert.True(button.coin.activeSelf);
		int coins = Configuration.coins();

		// A failed or cancelled log-in pays nothing and calls nothing back.
		FacebookAndroid.loginSucceeds = false;
		// Host.Step gives the log-in result a frame to arrive before the checks.
		Kit.Tap(button.gameObject);
		Host.Step();
		Assert.Equal(coins, Configuration.coins());
		Assert.Null(Message());
		Assert.Empty(Application.urlsOpened);
		FacebookAndroid.loginSucceeds = true;

		Kit.Tap(button.gameObject);
		Host.Step();

		// The failed attempt counts too, so one failed and one successful tap make two log-ins.
		Assert.Equal(2, FacebookAndroid.logins);
		Assert.Equal(coins + FreeZoldPopupScript.FACEBOOK_ZOLD_REWARD, Configuration.coins());
		// The message names the 200 Zold that the first log-in pays.
		Assert.Equal("Thanks for logging in with Facebook! You got 200 Zold.", Message().message);
		Assert.Equal(Configuration.GOOGLE_LINK, Prime31.Facebook.instance.posts.Single().link);
		// The FACEBOOK_LOGIN event is logged with exactly one parameter key, BY_UNIQUE.
		Assert.Equal(FlurryEvents.BY_UNIQUE, FlurryAnalytics.events.Single(e => e.name == FlurryEvents.FACEBOOK_LOGIN).parameters.Keys.Single());
		Assert.Equal(new[] { Configuration.FACEBOOK_PAGE }, Application.urlsOpened);
		// Once paid, the coin marker is hidden.
		Assert.False(button.coin.activeSelf);
	}

	/// <summary>
	/// The first log-in is completed and its message closed; after logging out, a second log-in
	/// must neither pay again nor post again.
	/// </summary>
	[Fact]
	public void SecondFacebookLogInPaysNothing()
	{
		MainMenuFacebook button = FacebookMenu();
		Kit.Tap(button.gameObject);
		Host.Step();
		Kit.Tap(Message().okButton);
		Host.Step();
		Assert.Null(Message());
		FacebookOperations.instance.logout();
		int coins = Configuration.coins();
		// The list of opened URLs is cleared so the later check sees only the page opened by the
		// second log-in.
		Application.urlsOpened.Clear();

		Kit.Tap(button.gameObject);
		Host.Step();

		Assert.Equal(2, FacebookAndroid.logins);
		Assert.Equal(coins, Configuration.coins());
		Assert.Null(Message());
		// The only post is still the one made by the first log-in.
		Assert.Single(Prime31.Facebook.instance.posts);
		Assert.Equal(new[] { Configuration.FACEBOOK_PAGE }, Application.urlsOpened);
	}

	[Fact]
	public void EndPopupShareLogsInThenOpensTheFeedWithTheScore()
	{
		Kit.PuzzleScene();
		Kit.Live("Facebook", typeof(FacebookOperations));
		string id = PuzzleData.PUZZLES_IDS[0];
		int coins = Configuration.coins();
		// Showing a winning end-game popup pays a bonus itself, so the bonus is taken as the coin
		// difference right after it opens.
		PopupManager.instance.showEndGamePopup(id, EndGamePopupType.Win, 1);
		EndGamePopup popup = UnityEngine.Object.FindObjectOfType<EndGamePopup>();
		int points = Configuration.pointsForPuzzle(id), bonus = Configuration.coins() - coins;
		// One second lets the popup settle before the share button is tapped.
		Host.Run(1f);

		Kit.Tap(popup.facebookBtn);
		// Two steps cover the log-in and then the feed dialog.
		Host.Steps(2);

		var dialog = FacebookAndroid.dialogs.Single();
		Assert.Equal("feed", dialog.action);
		Assert.Equal("I scored " + points + " points and won " + bonus + " Zold!", dialog.parameters["caption"]);
		Assert.Equal(Configuration.FACEBOOK_PAGE, dialog.parameters["link"]);
		// A second press shares the same result once more, not the caption twice.
		Kit.Tap(popup.facebookBtn);
		Host.Steps(2);
		Assert.Equal(dialog.parameters["caption"], FacebookAndroid.dialogs.Last().parameters["caption"]);
		Assert.Contains(FlurryAnalytics.events, e => e.name == FlurryEvents.FACEBOOK_SHARES);
	}

	// ---- 2. Leaderboards ----

	[Fact]
	public void LeaderboardSignsInReportsTheClassicPuzzlesTotalAndShowsTheBoard()
	{
		Kit.Catalogues();
		// Sign-in fails while the services object starts, so the later sign-in has to come from
		// openLeadeboard itself.
		PlayGameServices.signInSucceeds = false;
		Kit.Live("Services", typeof(AchievementsAndScoresOperations));
		PlayGameServices.signInSucceeds = true;
		// Two classic puzzles with 300 and 150 points give the reported total of 300 + 150 = 450.
		Configuration.pointsForPuzzle(PuzzleData.PUZZLES_IDS[0], 300);
		Configuration.pointsForPuzzle(PuzzleData.PUZZLES_IDS[9], 150);

		AchievementsAndScoresOperations.instance.openLeadeboard("total");

		string board = (string)GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS["total"];
		// One score is reported, as a long, to the board id mapped from "total".
		Assert.Equal((board, 450L), PlayGameServices.scores.Single());
		Assert.Equal(new[] { board }, PlayGameServices.leaderboardsShown);
	}

	// ---- 3. Interstitials ----

	/// <summary>The second launch (levels in ScenesList order): start-up, then the services object that outlives the level loads.</summary>
	static void SecondLaunch()
	{
		// The levels are listed in ScenesList order so later LoadLevel calls can resolve them by
		// name.
		Host.Levels(Scenes.THE_FIRST, Scenes.MAIN_MENU, Scenes.PUZZLES_MENU);
		// A stored counter of 1 makes this start-up count as the second launch.
		Configuration.appLaunchCounter(1);
		Kit.Catalogues();
		Kit.Live("Services", typeof(HeyzapOperations));
		// One step runs the services object's start-up code.
		Host.Step();
	}

	/// <summary>
	/// Builds n small 2×2 textures to fill the animations' frame arrays.
	/// </summary>
	static Texture2D[] Textures(int n) => Enumerable.Range(0, n).Select(i => new Texture2D(2, 2)).ToArray();

	[Fact]
	public void InterstitialShowsOnceOnThePuzzlesMenuBlocksTapsAndMutesWhileShown()
	{
		SecondLaunch();
		// The ad is ready, but no interstitial is shown outside the puzzles menu.
		Heyzap.HZInterstitialAd.raise("available");
		Assert.Equal(0, Heyzap.HZInterstitialAd.shows);

		Application.LoadLevel(Scenes.PUZZLES_MENU);
		Heyzap.HZInterstitialAd.raise("available");
		Heyzap.HZInterstitialAd.raise("available");
		// Two "available" events on the puzzles menu still give a single show.
		Assert.Equal(1, Heyzap.HZInterstitialAd.shows);
		// The scene holding the services is loaded again: its copy goes and shows no second ad.
		HeyzapOperations first = HeyzapOperations.instance;
		Kit.Live("Services", typeof(HeyzapOperations));
		Host.Step();
		Heyzap.HZInterstitialAd.raise("available");
		Assert.Equal(1, Heyzap.HZInterstitialAd.shows);
		// Only the first services object is left in the scene.
		Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType<HeyzapOperations>()));

		Kit.Cameras();
		Kit.Live("Input", typeof(CursorUtils), typeof(InteractionUtils));
		PresentAnimation present = Kit.Live("Present", typeof(PresentAnimation)).GetComponent<PresentAnimation>();
		present.backgroundTextures = Textures(3);
		GameObject turkeyRoot = Kit.Build("Turkey", typeof(TurkeyAnimation));
		TurkeyAnimation turkey = turkeyRoot.GetComponent<TurkeyAnimation>();
		turkey.animationTextures = Textures(12);
		turkeyRoot.SetActive(true);
		// Five seconds let the present and turkey animations get to the point where they accept
		// taps.
		Host.Run(5f);

		// While an interstitial is on screen, taps on the present are blocked and start no new
		// show.
		Heyzap.HZInterstitialAd.raise("show");
		Kit.Tap(present.present);
		Assert.Equal(1, Heyzap.HZInterstitialAd.shows);
		Heyzap.HZInterstitialAd.raise("hide");
		// After "hide", a tap on the present shows an interstitial again.
		Kit.Tap(present.present);
		Assert.Equal(2, Heyzap.HZInterstitialAd.shows);
		// A turkey tap also shows one, and it deactivates the turkey root.
		Kit.Tap(turkey.turkey);
		Assert.Equal(3, Heyzap.HZInterstitialAd.shows);
		Assert.False(turkeyRoot.activeSelf);

		// The ad's audio start mutes the listener, and its end puts back the volume set before it.
		AudioListener.volume = 0.7f;
		Heyzap.HZInterstitialAd.raise("audio_starting");
		Assert.Equal(0f, AudioListener.volume);
		Heyzap.HZInterstitialAd.raise("audio_finished");
		Assert.Equal(0.7f, AudioListener.volume);
	}

	[Fact]
	public void NoInterstitialOnceAdsAreRemoved()
	{
		SecondLaunch();
		// With ads removed, neither the first-ad flag nor a show follows, even after the full
		// puzzles menu is built.
		Configuration.adsRemoved(true);
		Application.LoadLevel(Scenes.PUZZLES_MENU);
		Heyzap.HZInterstitialAd.raise("available");

		Kit.Cameras();
		Kit.Live("BlackFader", typeof(BlackFader));
		Kit.Live("FontLocalizer", typeof(FontLocalizer));
		Kit.Live("Music", typeof(BackgroundSound));
		Kit.Popups();
		Kit.Live("Menu", typeof(PuzzlesMenuMain));
		Kit.Live("MainMenu", typeof(MainMenuScript));
		Host.Step();

		Assert.Equal(0, Heyzap.HZInterstitialAd.shows);
		Assert.False(HeyzapOperations.instance.DID_SHOW_FIRST_AD);
	}

	// ---- 4. Video reward ----

	[Fact]
	public void EachVideoEndPaysAndTheMessageShowsTheTotalUntilClosed()
	{
		Kit.PuzzleScene();
		Kit.Live("Vungle", typeof(VungleOperations));
		int coins = Configuration.coins();
		// With no video to show, no advert is asked for.
		VungleAndroid.videoAvailable = false;
		// Asking with no video available records no incentivized advert.
		VungleOperations.instance.showVideoAd();
		Assert.Empty(VungleAndroid.incentivizedAdverts);
		VungleAndroid.videoAvailable = true;

		VungleOperations.instance.showVideoAd();
		// Two ad ends before a frame runs both pay, and they share one message.
		VungleAndroidManager.raiseAdEnd();
		VungleAndroidManager.raiseAdEnd();
		Host.Step();

		Assert.Single(VungleAndroid.incentivizedAdverts);
		Assert.Equal(coins + 2 * FreeZoldPopupScript.VUNGLE_ZOLD_REWARD, Configuration.coins());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<MessagePopup>());
		// The message shows the running total, 2 × 200 = 400 Zold.
		Assert.Equal("Thanks for watching! You got 400 Zold.", Message().message);

		Kit.Tap(Message().okButton);
		Host.Step();
		Assert.Null(Message());
		// Once the message is closed, the next ad end starts a new total with a single reward.
		VungleAndroidManager.raiseAdEnd();
		Assert.Equal("Thanks for watching! You got 200 Zold.", Message().message);
	}

	// ---- 5. Push ----

	[Fact]
	public void PushTokenIsPostedAsJsonWithTheAuthorization()
	{
		// DATA_SERVICE_URL is static, so it is saved here and restored in the finally block.
		string saved = Configuration.DATA_SERVICE_URL;
		using Loopback server = new Loopback("ok");
		try
		{
			Configuration.DATA_SERVICE_URL = server.Url;
			GameObject theFirst = StartUp.Run("");

			// The token arrives as angle-bracketed hex text with a space in it.
			theFirst.SendMessage("remoteRegistrationDidSucceed", "<0a1b2c3d 4e5f>");
			// The upload is asynchronous, so the test runs frames until the log line of the
			// finished post appears.
			Assert.True(Host.RunUntil(() => Debug.lines.Contains("nqma error push ok")));

			var request = server.requests.Single();
			Assert.Equal("POST", request.method);
			Assert.Equal(Configuration.FB_SERVICES_AUTORIZATION, request.headers["Authorization"]);
			JsonElement json = JsonDocument.Parse(request.body).RootElement;
			// The brackets and space are stripped, and the hex digits are sent as the base64 of
			// those six bytes.
			Assert.Equal(Convert.ToBase64String(new byte[] { 0x0a, 0x1b, 0x2c, 0x3d, 0x4e, 0x5f }), json.GetProperty("pnToken").GetString());
			Assert.Equal(SystemInfo.deviceModel, json.GetProperty("deviceType").GetString());
			Assert.Equal(Configuration.BUNDLE_INDENTIFIER, json.GetProperty("application").GetString());
			Assert.Equal(SystemInfo.operatingSystem, json.GetProperty("osVersion").GetString());
			Assert.Equal("Android", json.GetProperty("platform").GetString());
		}
		finally { Configuration.DATA_SERVICE_URL = saved; }
	}

	// ---- 6. Weekly deep-link reward ----

	/// <summary>Start-up with the time server at the address, then a scene with the receiver (launched with the intent).</summary>
	static void DeepLinkLaunch(string timeServer, string intentData)
	{
		// Start-up runs first so ServerTime and the stored configuration exist before the receiver
		// starts.
		StartUp.Run(timeServer);
		Kit.Cameras();
		Kit.Services();
		// The intent has to be set before the receiver object is created, as the receiver reads it
		// when it starts.
		Host.SetIntent("android.intent.action.VIEW", intentData);
		Kit.Live("Deeplink", typeof(WelriviaDeeplinkReceiverJS), typeof(WelriviaDeeplinkReceiverOld));
	}

	[Fact]
	public void RewardLinkGivesTheWeeklyCoinsWhenTheServerTimeIsKnown()
	{
		using Loopback server = new Loopback(ServerNow + "\n");
		// The time server's reply ends in a newline, and the reward must still be paid.
		int coins = Configuration.coins();
		DeepLinkLaunch(server.Url, "bpz://reward");
		Host.Step();

		// The weekly reward is 3000 Zold, and the message names the same amount.
		Assert.Equal(coins + 3000, Configuration.coins());
		Assert.Equal("Congratulations! Your weekly \n reward is: 3000 Zold", Message().message);
		// The server time, not any local clock, is stored as the moment of the last reward.
		Assert.Equal(ServerNow, Configuration.welriviaBonusTimestamp());
		Assert.True(Configuration.isWelriviaBonusAvailable());
		// The receiver logs the intent data and then its action.
		Assert.Contains("bpz://reward android.intent.action.VIEW", Debug.lines);
	}

	[Fact]
	public void RewardLinkWithoutServerTimeGivesNothing()
	{
		int coins = Configuration.coins();
		// Closed() gives an address where nothing listens, so the time request fails.
		DeepLinkLaunch(Loopback.Closed(), "bpz://reward");
		Host.Step();

		Assert.Equal(CONNECTION_STATE.ConnectionFailed, ServerTime.instance.conState);
		Assert.Equal(coins, Configuration.coins());
		Assert.Null(Message());
		// No reward is paid, so the timestamp stays 0 and the bonus stays available.
		Assert.Equal(0, Configuration.welriviaBonusTimestamp());
		Assert.True(Configuration.isWelriviaBonusAvailable());
	}

	[Fact]
	public void WeeklyRewardInsideTheWeekPaysNothing()
	{
		using Loopback server = new Loopback(ServerNow.ToString());
		// The last reward is six days (6 × 86400 = 518400 s) before the server time, which is
		// inside the week.
		int last = ServerNow - 6 * 86400;
		Configuration.welriviaBonusTimestamp(last);
		Configuration.isWelriviaBonusAvailable(true);
		int coins = Configuration.coins();
		// The intent carries no data in this launch.
		DeepLinkLaunch(server.Url, null);
		Host.Step();

		Assert.Equal(CONNECTION_STATE.Connected, ServerTime.instance.conState);
		Assert.Equal(coins, Configuration.coins());
		Assert.Null(Message());
		// The stored timestamp is left as it was.
		Assert.Equal(last, Configuration.welriviaBonusTimestamp());
	}
}
