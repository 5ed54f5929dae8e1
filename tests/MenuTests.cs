/*
 * Builds the new main menu, the "UITest" puzzle list and its preview popup in code through Kit and
 * Host, then drives them by calling the scripts' handlers or pressing Escape. MenuScene lays down
 * the shared parts; MainMenu and PuzzleList build on it and step the host so each Start has run
 * before a test asserts. Tiles, Tile and Data find a list tile by puzzle id and its catalogue
 * entry, and Preview clicks a tile and fetches the popup clone under the Canvas. The tests read
 * recorded effects such as Application.levelsRequested, loadedLevelName and Configuration values.
 * OldMenuTests reuses MenuScene and PuzzleList, which is why both are public.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menus of "NewMainMenu" and "UITest" and the puzzle preview popup.</summary>
public class MenuTests : WorldTest
{
	/// <summary>What every menu scene holds: catalogues, cameras, services, the theme and background music.</summary>
	public static void MenuScene()
	{
		Kit.PuzzleScene();
		// AudioSource is listed as a component, so Fill finds one already there and adds no
		// second; both objects come back inactive so loop is set before any of their scripts wake.
		foreach (GameObject music in new[] { Kit.Build("ThemeSound", typeof(AudioSource)), Kit.Build("BackgroundSound", typeof(AudioSource), typeof(BackgroundSound)) })
		{
			music.audio.loop = true;
			music.SetActive(true);
		}
	}

	/// <summary>
	/// Built by hand rather than with Kit.Build, because the six tween positions must be separate
	/// root objects set before Wire runs; Wire fills only empty fields, so it leaves them and the
	/// two popup prefabs alone.
	/// </summary>
	static MainMenuButtonScript MainMenu()
	{
		MenuScene();
		GameObject go = new GameObject("MainMenu");
		go.SetActive(false);
		MainMenuButtonScript menu = go.AddComponent<MainMenuButtonScript>();
		go.AddComponent<MainMenuLocalization>();
		// Each field is found by name through reflection; GetField returns null for a missing
		// name, so a renamed field makes the SetValue call throw.
		foreach (string f in new[] { "TitleTweenPos", "PlayTweenPos", "LeaderboardTweenPos", "HelpTweenPos", "SoundTweenPos", "MailTweenPos" })
			typeof(MainMenuButtonScript).GetField(f).SetValue(menu, new GameObject(f).AddComponent<RectTransform>());
		menu.helpPopupPrefab = Kit.Prefab("HelpPopup", typeof(HelpPrefab));
		menu.sharePopupPrefab = Kit.Prefab("SharePopup", typeof(SharePrefab));
		Kit.Wire(menu);
		Kit.Wire(go.GetComponent<MainMenuLocalization>());
		// Activation runs Awake with every field already wired; the Step then runs Start before
		// the test reads the localized texts.
		go.SetActive(true);
		Host.Step();
		return menu;
	}

	[Fact]
	public void MainMenuButtonsPlayLeaderboardHelpShareSoundAndQuit()
	{
		MainMenuButtonScript menu = MainMenu();
		Transform canvas = menu.CanvasObject.transform;
		Assert.Equal("Play", menu.GetComponent<MainMenuLocalization>().PlayText.text);
		Assert.Equal(Localizer.getString("mainMenu_leaderboards"), menu.GetComponent<MainMenuLocalization>().LeaderboardText.text);
		Assert.True(GameObject.Find("ThemeSound").GetComponent<AudioSource>().isPlaying);

		menu.clickLeaderboard();
		// Opening the leaderboards shows just the one "total" board, recorded in order.
		Assert.Equal(new[] { (string)GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS["total"] }, PlayGameServices.leaderboardsShown);

		// Help, then Share: each opens its prefab under the canvas once the shake ends; Escape closes
		// the open one and not the menu.
		menu.onHelpPressed();
		Host.Step();
		Assert.Null(canvas.Find("HelpPopup(Clone)"));
		Host.Run(0.4f);
		GameObject help = canvas.Find("HelpPopup(Clone)").gameObject;
		Assert.True(menu.isPopupActive);
		Kit.Escape();
		Host.Step();
		// Unity's overloaded == treats a destroyed object as null, so this checks that Escape
		// destroyed the popup; Assert.Null would see the still-live C# reference.
		Assert.True(help == null);
		Assert.False(menu.isPopupActive);
		Assert.Null(GameObject.Find("QuitPrefab(Clone)"));
		menu.onSharePressed();
		Host.Run(0.4f);
		Assert.NotNull(canvas.Find("SharePopup(Clone)"));
		// Closed through the popup's own closePopup, so the menu's isPopupActive flag must be
		// cleared from the popup's side as well as by Escape.
		canvas.Find("SharePopup(Clone)").GetComponent<SharePrefab>().closePopup();
		Host.Step();
		Assert.False(menu.isPopupActive);

		Assert.True(menu.soundOn.activeSelf);
		// First click mutes: the stored setting goes off, the listener volume drops to 0 and the
		// on icon swaps for the off icon; the second click brings the volume back to 1.
		menu.onSoundClick();
		Assert.False(Configuration.soundIsOn());
		Assert.Equal(0f, AudioListener.volume);
		Assert.False(menu.soundOn.activeSelf);
		Assert.True(menu.soundOff.activeSelf);
		menu.onSoundClick();
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(menu.soundOn.activeSelf);

		Kit.Escape();
		Kit.Escape();
		// With no popup open, two Escapes still leave exactly one QuitPrefab clone, so a second
		// press does not stack another.
		Assert.Single(Host.Objects(), o => o.name == "QuitPrefab(Clone)");

		menu.onPlayPressed();
		Host.Step();
		Assert.NotNull(menu.PlayObject.GetComponent<iTween>());
		// The load waits for the Play button's tween: nothing is requested after one frame, and
		// the level is loaded after 0.4 s.
		Assert.DoesNotContain("UITest", Application.levelsRequested);
		Host.Run(0.4f);
		Assert.Equal("UITest", Application.loadedLevelName);
	}

	// ---- "UITest": the puzzle list ----

	/// <summary>A list segment prefab: its first child is the tile, with its stars and cost canvases.</summary>
	static GameObject SegmentPrefab(string name, GameObject preview)
	{
		// Tiles reads the tile as the segment's first child, so "Tile" must be the first child
		// made here.
		GameObject segment = Host.Prefab(name);
		GameObject tile = Host.Child(segment, "Tile", typeof(NewGameIcon), typeof(AudioSource));
		NewGameIcon icon = tile.GetComponent<NewGameIcon>();
		icon.LevelPreviewPopup = preview;
		// The stars script is set before Wire(icon), which therefore keeps it; the stars are wired
		// first so their own fields are full.
		icon.starsIconsScript = Host.Child(tile, "Stars", typeof(NewStarsIcons)).GetComponent<NewStarsIcons>();
		Kit.Wire(icon.starsIconsScript);
		Kit.Wire(icon);
		// Wire(icon) made these two as children; each gets a Canvas and starts hidden, so the
		// tests see the tile switch them on.
		foreach (GameObject part in new[] { icon.starsParent, icon.costParent }) { part.AddComponent<Canvas>(); part.SetActive(false); }
		return segment;
	}

	/// <summary>The "UITest" scene, running: configuration with its canvas and store popup, the icon sprites, the list and Back.</summary>
	public static PuzzleMenuControllerJS PuzzleList()
	{
		MenuScene();
		GameObject canvas = Kit.Live("Canvas", typeof(Canvas));
		// Built inactive so CanvasObject and StorePopup are set before its Awake; the store
		// prefab's clone is what the one-coin-short test looks for under the canvas.
		GameObject config = Kit.Build("PuzzlesMenuConfiguration", typeof(PuzzlesMenuConfiguration));
		config.GetComponent<PuzzlesMenuConfiguration>().CanvasObject = canvas;
		config.GetComponent<PuzzlesMenuConfiguration>().StorePopup = Host.Prefab("NewStorePopup");
		config.SetActive(true);
		// The HashSet drops repeated icon names shared by several puzzles; the sprites carry only
		// names, which is all the tests compare.
		var names = new HashSet<string> { "choose_hidden_frame", "klotski1_icon", "klotski2_icon", "klotski3_icon" };
		foreach (Hashtable data in PuzzleData.PUZZLE_DATA.Values) names.Add((string)data["iconTexture"]);
		GameObject icons = new GameObject("Icons");
		icons.SetActive(false);
		icons.AddComponent<NewGameIcons>().ICONS_LIST = names.Select(n => new Sprite { name = n }).ToArray();
		icons.SetActive(true);
		// One preview prefab serves both segment prefabs.
		GameObject preview = Kit.PreviewPrefab();
		GameObject list = new GameObject("List");
		list.SetActive(false);
		PuzzleMenuControllerJS controller = list.AddComponent<PuzzleMenuControllerJS>();
		// The content sits under the canvas; Tiles reads its children in scroll order, which the
		// ordering test relies on.
		controller.scrollerContent = new GameObject("Content").AddComponent<RectTransform>();
		controller.scrollerContent.SetParent(canvas.transform, false);
		controller.menuSegmentsLow = new List<GameObject> { SegmentPrefab("SegmentLow", preview) };
		controller.menuSegmentsHigh = new List<GameObject> { SegmentPrefab("SegmentHigh", preview) };
		list.SetActive(true);
		// Escape reaches this Back button, which the first list test expects to request
		// "NewMainMenu".
		Kit.Live("Back", typeof(BackButton));
		// The list makes its tiles in its Start; they draw themselves in theirs, a frame later.
		Host.Steps(2);
		return controller;
	}

	/// <summary>
	/// Each child of the content is a segment whose first child holds the NewGameIcon, so the array
	/// follows the list's order.
	/// </summary>
	static NewGameIcon[] Tiles(PuzzleMenuControllerJS list) =>
		list.scrollerContent.Cast<Transform>().Select(s => s.GetChild(0).GetComponent<NewGameIcon>()).ToArray();

	/// <summary>
	/// Single throws when no tile or more than one tile has the id.
	/// </summary>
	static NewGameIcon Tile(PuzzleMenuControllerJS list, string id) => Tiles(list).Single(t => t.puzzleId == id);

	/// <summary>
	/// A Hashtable indexer yields null for a missing key, so ids absent from PuzzleData fall
	/// through to SlidePuzzleData.
	/// </summary>
	static Hashtable Data(string id) => (Hashtable)(PuzzleData.PUZZLE_DATA[id] ?? SlidePuzzleData.PUZZLE_DATA[id]);

	[Fact]
	public void PuzzleListShowsEveryPuzzleInItsStateAndRedrawsOnCoins()
	{
		// Coins, points and result are stored before the list is built so the tiles draw from them
		// in their first Start.
		Configuration.coins(300);
		Configuration.pointsForPuzzle("ColorBulbs", 500);
		Configuration.resultForPuzzle("ColorBulbs", 110);
		PuzzleMenuControllerJS list = PuzzleList();

		NewGameIcon[] tiles = Tiles(list);
		// Twenty-five slide ids from each of four levels give 100 tiles; with the expected 157
		// that leaves 57 from PuzzleData. Both sides are sorted because the list orders by price.
		var slides = SlidePuzzleData.PUZZLE_IDS_EASY.Take(25).Concat(SlidePuzzleData.PUZZLE_IDS_MEDIUM.Take(25))
			.Concat(SlidePuzzleData.PUZZLE_IDS_HARD.Take(25)).Concat(SlidePuzzleData.PUZZLE_IDS_EXPERT.Take(25));
		Assert.Equal(PuzzleData.PUZZLES_IDS.Concat(slides).OrderBy(id => id), tiles.Select(t => t.puzzleId).OrderBy(id => id));
		Assert.Equal(157, tiles.Length);

		NewGameIcon free = Tile(list, "BallDrop1"), affordable = Tile(list, "BallDrop2"), dear = Tile(list, "Sliding2");
		Assert.Equal("ballDrop_icon", free.iconObject.sprite.name);
		Assert.Equal(Color.white, free.iconObject.color);
		Assert.False(free.costParent.activeSelf);
		Assert.Equal("ballDrop_icon", affordable.iconObject.sprite.name);
		// A puzzle priced within the coins is drawn grey at (80, 80, 80) with its cost of 300
		// shown.
		Assert.Equal((Color)new Color32(80, 80, 80, 255), affordable.iconObject.color);
		Assert.True(affordable.costParent.activeSelf);
		Assert.Equal("300", affordable.costText.text);
		// A puzzle beyond the coins shows the hidden frame and no cost.
		Assert.Equal("choose_hidden_frame", dear.iconObject.sprite.name);
		Assert.False(dear.costParent.activeSelf);
		NewGameIcon medal = Tile(list, "ColorBulbs");
		Assert.True(medal.starsParent.activeSelf);
		Assert.True(medal.starsIconsScript.Silver.activeSelf);
		Assert.False(medal.starsIconsScript.Gold.activeSelf);
		Assert.False(free.starsParent.activeSelf);

		// Raising the coins to Sliding2's price and stepping one frame redraws the tile with its
		// icon and cost, without rebuilding the list.
		Configuration.coins((int)Data("Sliding2")["price"]);
		Host.Step();
		Assert.Equal("sliding_icon", dear.iconObject.sprite.name);
		Assert.True(dear.costParent.activeSelf);

		Kit.Escape();
		// The whole request record is compared, so any other load during the test would fail it.
		Assert.Equal(new[] { "TheFirst", "NewMainMenu", "NewMainMenu" }, Application.levelsRequested);
	}

	[Fact]
	public void ListIsOrderedByPriceWithComingSoonLast()
	{
		PuzzleMenuControllerJS list = PuzzleList();
		Hashtable[] order = Tiles(list).Select(t => Data(t.puzzleId)).ToArray();
		// FindIndex gives -1 when no entry is coming soon, and then the count below is length + 1,
		// so that case fails too.
		int soon = Array.FindIndex(order, d => (bool)d["commingSoon"]);
		Assert.Equal(19, order.Length - soon);
		Assert.All(order.Skip(soon), d => Assert.True((bool)d["commingSoon"]));
		int[] prices = order.Take(soon).Select(d => (int)d["price"]).ToArray();
		Assert.Equal(prices.OrderBy(p => p), prices);
	}

	// ---- the preview popup ----

	static PuzzlePreviewPopup Preview(PuzzleMenuControllerJS list, string id)
	{
		Tile(list, id).doClick();
		Host.Step();
		// Find returns the first match, so a previous popup must be closed and stepped away before
		// the next Preview.
		return GameObject.Find("Canvas").transform.Find("PuzzlePreviewPopup(Clone)").GetComponent<PuzzlePreviewPopup>();
	}

	static bool Usable(GameObject button) => button.activeSelf && button.GetComponent<Button>().interactable;

	[Fact]
	public void PreviewOfAnUnlockedPuzzleShowsInfoAndGoalsThenPlays()
	{
		PuzzleMenuControllerJS list = PuzzleList();
		// Music is started here so the test can see PlayLevel stop it.
		BackgroundSound.instance.startMusic();
		PuzzlePreviewPopup p = Preview(list, "Padlock");

		Assert.True(PuzzlesMenuConfiguration.GetIsPopupShown());
		Assert.Equal("Padlock", p.LevelNameText.text);
		// The description shows the help text with both line-break characters turned into spaces.
		Assert.Equal(Localizer.getString("help_padlock").Replace("\n", " ").Replace("\r", " "), p.LevelDescriptionText.text);
		Assert.True(Usable(p.PlayButton));
		Assert.False(p.UnlockButton.activeSelf || p.BuyButton.GetComponent<Button>().interactable);
		// False shows the goals screen and true the info screen; the eight goal texts are
		// Padlock's catalogue values.
		p.ChangeActiveTabs(false);
		Assert.True(p.GoalsScreen.activeSelf && !p.InfoScreen.activeSelf);
		Assert.Equal(new[] { "+32", ">140", "sec", "+48", "140", "+80", "70", "03:30" }, new[] { p.BronzePlusZoldText, p.BronzeTimeLimitText,
			p.BronzeTypeText, p.SilverPlusZoldText, p.SilverTimeLimitText, p.GoldPlusZoldText, p.GoldTimeLimitText, p.TimeLimitMaxText }.Select(t => t.text));
		p.ChangeActiveTabs(true);
		Assert.True(p.InfoScreen.activeSelf && !p.GoalsScreen.activeSelf);

		// Close; a puzzle counted in moves shows "moves".
		p.ClosePopup();
		Host.Step();
		Assert.False(PuzzlesMenuConfiguration.GetIsPopupShown());
		// The catalogue entry is changed in place, and the reopened popup reads its type afresh.
		Data("Padlock")["type"] = PuzzleType.Moves;
		p = Preview(list, "Padlock");
		Assert.Equal("moves", p.GoldTypeText.text);

		p.PlayLevel();
		Assert.False(BackgroundSound.instance.audio.isPlaying);
		Assert.Equal("PadlockMainScene", Application.loadedLevelName);
	}

	[Fact]
	public void EveryPuzzleHasItsTitleHelpAndGoalTexts()
	{
		PuzzleMenuControllerJS list = PuzzleList();
		// Every PuzzleData id plus one slide id; the id is passed as the failure message so the
		// failing puzzle is named.
		foreach (string id in PuzzleData.PUZZLES_IDS.Append("smo_expert_25"))
		{
			PuzzlePreviewPopup p = Preview(list, id);
			Assert.All(new[] { p.LevelNameText, p.LevelDescriptionText, p.TimeLimitText, p.InfoTabText, p.GoalsTabText, p.PlayButtonText,
				p.UnlockButtonText, p.NotEnoughZoldText, p.TipText }, t => Assert.False(string.IsNullOrEmpty(t.text), id));
			// Closing and stepping lets the next Preview find the new clone rather than this one.
			p.ClosePopup();
			Host.Step();
		}
	}

	[Fact]
	public void UnlockingWithExactlyThePriceTakesTheCoinsAndPlaysTheSlidePuzzle()
	{
		Configuration.coins(110);
		PuzzleMenuControllerJS list = PuzzleList();
		PuzzlePreviewPopup p = Preview(list, "smo_easy_02");
		Assert.True(Usable(p.UnlockButton));
		Assert.False(p.PlayButton.activeSelf || p.BuyButton.GetComponent<Button>().interactable);
		// A slide puzzle is titled with one of the seven "Klotski" strings.
		Assert.Contains(p.LevelNameText.text, Enumerable.Range(1, 7).Select(n => Localizer.getString("Klotski" + n)));

		// With coins equal to the price, unlocking leaves 0, unlocks the id, loads "SlideMeOut"
		// and stores the id under "puzzleSelected" for that scene.
		p.UnlockLevel();
		Assert.Equal(0, Configuration.coins());
		Assert.False(Configuration.isPuzzleLocked("smo_easy_02"));
		Assert.Equal("SlideMeOut", Application.loadedLevelName);
		Assert.Equal("smo_easy_02", PlayerPrefs.GetString("puzzleSelected"));
	}

	[Fact]
	public void DefaultUnlockedPlaysWithoutCoinsAndOneCoinShortOnlyOpensTheStore()
	{
		Configuration.coins(299);
		PuzzleMenuControllerJS list = PuzzleList();
		PuzzlePreviewPopup p = Preview(list, "BallDrop1");
		// BallDrop1 stays locked in Configuration yet is playable, so the popup treats it as
		// unlocked by default.
		Assert.True(Configuration.isPuzzleLocked("BallDrop1"));
		Assert.True(Usable(p.PlayButton));
		p.ClosePopup();
		Host.Step();

		// BallDrop2 costs 300, one more than the 299 held: the not-enough screen replaces the tabs
		// and only Buy is interactable.
		p = Preview(list, "BallDrop2");
		Assert.True(p.NotEnoughZoldScreen.activeSelf);
		Assert.False(p.InfoTab.activeSelf || p.GoalsTab.activeSelf || p.InfoScreen.activeSelf);
		Assert.True(p.BuyButton.GetComponent<Button>().interactable);
		Assert.False(p.PlayButton.GetComponent<Button>().interactable || p.UnlockButton.GetComponent<Button>().interactable);
		Assert.Equal("300 ZOLD", p.ZoldCostText.text);
		p.BuyLevel();
		Host.Step();
		Assert.NotNull(GameObject.Find("Canvas").transform.Find("NewStorePopup(Clone)"));
		// BuyLevel opens the store under the canvas and destroys this popup, leaving coins and
		// lock unchanged; a scene load would add a third entry to the request record.
		Assert.True(p == null);
		Assert.Equal(299, Configuration.coins());
		Assert.True(Configuration.isPuzzleLocked("BallDrop2"));
		Assert.Equal(2, Application.levelsRequested.Count);
	}
}
