/*
 * Drives the older 3D menus with screen taps that Host turns into hits on colliders. Behind and
 * Button3D leave an object's root as its only collider, so a tap at its screen point reaches its
 * script. OldMainMenu and OldPuzzleList build scenes on top of MenuTests.MenuScene, and the long
 * list test walks from a menu button through the preloader to "PuzzlesMenu" and back, rebuilding
 * cameras and services itself after each recorded load. The theory checks, in three scenes, that
 * Escape with a popup open only closes it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>The older 3D menus: "MainMenuScene", "PuzzlesMenu" and the puzzle-menu preloader.</summary>
public class OldMenuTests : WorldTest
{
	/// <summary>Puts every part of an object just behind it, as pictures without colliders: a tap on its place hits the object.</summary>
	static void Behind(GameObject root)
	{
		// The children are copied to an array first so the loop walks a fixed list while the tree
		// is being changed.
		foreach (Transform child in root.transform.Cast<Transform>().ToArray())
		{
			// Camera at z -10 looks along +z, so z +1 puts each part behind its parent.
			child.localPosition = new Vector3(0, 0, 1);
			// DestroyImmediate removes the collider at once, before a tap in the same frame;
			// Destroy would wait until the frame ends.
			UnityEngine.Object.DestroyImmediate(child.GetComponent<Collider>());
			Behind(child.gameObject);
		}
	}

	/// <summary>A 3D button of the old menus, with its script (its pictures behind it), placed where it rests after its entrance.</summary>
	static GameObject Button3D(Type script, float x, float y)
	{
		// Kit.Build wires the script's empty GameObject fields as child buttons with colliders;
		// Behind strips those so only the root takes the tap.
		GameObject go = Kit.Build(script.Name, typeof(BoxCollider), typeof(MeshRenderer), script);
		Behind(go);
		go.transform.position = new Vector3(x, y, -1);
		go.SetActive(true);
		return go;
	}

	static void OldMainMenu()
	{
		MenuTests.MenuScene();
		Kit.Live("Facebook", typeof(FacebookOperations));
		// Set on the PopupManager that Services made, after it woke and before the menu's script
		// starts.
		PopupManager.instance.sharePopupPrefab = Kit.Prefab("SharePopup", typeof(SharePopupScript));
		Kit.Live("MainMenu", typeof(MainMenuScript));
	}

	[Fact]
	public void OldMainMenuButtonsWorkOnceTheyHaveEntered()
	{
		OldMainMenu();
		GameObject play = Button3D(typeof(PlayButtonScript), 0, 2), fb = Button3D(typeof(MainMenuFacebook), -6, -3),
			board = Button3D(typeof(MainMenuGameCenter), -3, -3), mail = Button3D(typeof(MainMenuMail), 6, -3),
			news = Button3D(typeof(NewsButtonScript), 0, -3), more = Button3D(typeof(GetMoreScript), -6, 3),
			achievements = Button3D(typeof(AchievementsButtonScript), 3, -3);
		Assert.Equal("Play", GameObject.Find("MainMenu").GetComponent<MainMenuScript>().playButtonLabel.text);
		Assert.True(BackgroundSound.instance.audio.isPlaying);
		Assert.True(fb.GetComponent<MainMenuFacebook>().coin.activeSelf);

		// The Facebook button enters last (2.4 s delay, 0.5 s): a tap before that does nothing.
		Host.Run(2.5f);
		Kit.Tap(fb);
		Assert.Equal(0, FacebookAndroid.logins);
		Host.Run(0.5f);

		Kit.Tap(fb);
		Assert.Equal(1, FacebookAndroid.logins);
		// With the session open, a tap goes straight to the page.
		Kit.Tap(fb);
		Assert.Contains(Configuration.FACEBOOK_PAGE, Application.urlsOpened);

		Kit.Tap(board);
		Assert.Equal(new[] { (string)GameCenterIds.GOOGLE_PLAY_GAME_SERVICES_IDS["total"] }, PlayGameServices.leaderboardsShown);
		Kit.Tap(mail);
		// Mail opens exactly one share popup; it is cleared and stepped away before the next taps.
		Assert.Single(Host.Objects(), o => o.name == "SharePopup(Clone)");
		PopupManager.instance.clearMessages();
		Host.Step();
		Kit.Tap(news);
		Kit.Tap(more);
		// News and More each open one web view, recorded in tap order.
		Assert.Equal(2, EtceteraAndroid.webViews.Count);
		Assert.Equal(Configuration.NEWS_URL_GOOGLE, EtceteraAndroid.webViews[0]);
		Assert.EndsWith("/mobile-games/Android/", EtceteraAndroid.webViews[1]);
		Assert.False(more.GetComponent<GetMoreScript>().notificationIcon.activeSelf);
		Assert.False(Configuration.isGetMoreNotificationVisible());
		Kit.Tap(achievements);
		// The achievements tap plays its sound once.
		Assert.Equal(1, achievements.audio.playCount);
		// The first entry event recorded is from the Facebook tap, the earliest button used.
		Assert.Equal("Facebook", FlurryAnalytics.events.First(e => e.name == FlurryEvents.ENTRY_EVENT).parameters["Action"]);

		Kit.Tap(play);
		Host.Run(0.6f);
		Assert.Equal("UITest", Application.loadedLevelName);
	}

	[Fact]
	public void OldMainMenuEscapeAsksBeforeQuitting()
	{
		OldMainMenu();
		// One frame lets the menu's Start run before Escape is pressed.
		Host.Step();
		Kit.Escape();
		YesNoPopup ask = UnityEngine.Object.FindObjectOfType<YesNoPopup>();
		Assert.Equal("Do you really want to quit?", ask.textField.text);
		// A second Escape while the question is open adds no second popup.
		Kit.Escape();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<YesNoPopup>());
		ask.onNoPressed();
		Host.Step();
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<YesNoPopup>());
		Assert.False(Application.quitRequested);
		// A fresh Escape asks again; Yes alone requests the quit.
		Kit.Escape();
		UnityEngine.Object.FindObjectOfType<YesNoPopup>().onYesPressed();
		Assert.True(Application.quitRequested);
	}

	// ---- "PuzzlesMenu": the old puzzle list ----

	/// <summary>A tile: its icon, check mark, points, price (text and coin) and stars.</summary>
	static GameObject TilePrefab()
	{
		// Wire fills only engine types, so the price and stars scripts are made here as children
		// and wired on their own.
		GameObject tile = Kit.Prefab("GameIcon", typeof(BoxCollider), typeof(GameIcon));
		GameIcon icon = tile.GetComponent<GameIcon>();
		icon.priceIconScript = Host.Child(tile, "Price", typeof(GameIconPrice)).GetComponent<GameIconPrice>();
		icon.starsIconsScript = Host.Child(tile, "Stars", typeof(StarsIcons)).GetComponent<StarsIcons>();
		Kit.Wire(icon.priceIconScript);
		Kit.Wire(icon.starsIconsScript);
		// Stars start hidden so the test can see which ones the tile turns on.
		foreach (GameObject star in icon.starsIconsScript.stars) star.renderer.enabled = false;
		Behind(tile);
		return tile;
	}

	/// <summary>The old info popup: labels, three goal frames, the info tab (a selectable button) and its buttons.</summary>
	static GameObject InfoPopupPrefab()
	{
		GameObject go = Kit.Prefab("PuzzleInfoPopup", typeof(PuzzleInfoPopup));
		PuzzleInfoPopup p = go.GetComponent<PuzzleInfoPopup>();
		p.frames = Enumerable.Range(0, 3).Select(i => Host.Child(go, "Frame" + i, typeof(PuzzleInfoFrame)).GetComponent<PuzzleInfoFrame>()).ToArray();
		foreach (PuzzleInfoFrame f in p.frames) Kit.Wire(f);
		// infoButton is the child button Kit.Prefab wired; it gets the selectable tab script,
		// selected by default, and Behind keeps its parts from taking taps meant for it.
		SelectableButton tab = p.infoButton.AddComponent<SelectableButton>();
		tab.defaultSelected = true;
		Kit.Wire(tab);
		Behind(p.infoButton);
		return go;
	}

	/// <summary>The "PuzzlesMenu" scene besides its cameras and services: icon textures, the scrolling strip of tiles and the menu controller.</summary>
	static GameObject OldPuzzleList()
	{
		// Needs the PopupManager from Kit.Services to exist first.
		PopupManager.instance.puzzleInfoPopupPrefab = InfoPopupPrefab();
		var names = new List<string> { "choose_hidden_frame" };
		// Each puzzle needs its icon and hidden texture, plus three klotski icons and their freeze
		// icons; Distinct removes repeats.
		foreach (Hashtable d in PuzzleData.PUZZLE_DATA.Values) names.AddRange(new[] { (string)d["iconTexture"], (string)d["hiddenTexture"] });
		for (int n = 1; n <= 3; n++) names.AddRange(new[] { "klotski" + n + "_icon", "klotski" + n + "_freeze_icon" });
		GameObject icons = new GameObject("GameIcons");
		icons.SetActive(false);
		icons.AddComponent<GameIcons>().ICONS_LIST = names.Distinct().Select(n => (Texture)new Texture2D(2, 2) { name = n }).ToArray();
		icons.SetActive(true);
		// Both are built inactive and wired to each other, then activated strip first; the Step
		// runs Start, which lays out the tiles.
		GameObject main = Kit.Build("PuzzlesMenu", typeof(PuzzlesMenuMain));
		GameObject strip = Kit.Build("Strip", typeof(ScrollingScript), typeof(GameIconsController));
		strip.GetComponent<ScrollingScript>().minBound = 8;
		strip.GetComponent<GameIconsController>().gameIconPrefab = TilePrefab();
		strip.GetComponent<GameIconsController>().mainScript = main.GetComponent<PuzzlesMenuMain>();
		main.GetComponent<PuzzlesMenuMain>().scrollable = strip;
		strip.SetActive(true);
		main.SetActive(true);
		Host.Step();
		return strip;
	}

	static GameIcon OldTile(GameObject strip, string id) => strip.GetComponentsInChildren<GameIcon>().Single(t => t.puzzleId == id);

	static Texture Shown(GameIcon tile) => tile.iconObject.renderer.material.mainTexture;

	[Fact]
	public void OldPuzzleListFromThePreloaderScrollsGivesTheBonusAndPlaysATile()
	{
		Configuration.coins(200);
		Configuration.pointsForPuzzle("Padlock", 700);
		Configuration.resultForPuzzle("Padlock", 110);
		MenuTests.MenuScene();
		// GoToScene is tapped through the main camera, since Tap uses HudCam by default.
		GameObject button = Button3D(typeof(GoToScene), 0, 0);
		button.GetComponent<GoToScene>().levelToLoad = ScenesList.PUZZLE_MENU_PRELOADER;
		Host.Step();
		Kit.Tap(button, Kit.MainCamera);
		Host.Run(0.6f);
		Assert.Equal("PuzzleMenuPreloader", Application.loadedLevelName);

		// The preloader scene gets services only; its label reads the localized "loading" string
		// once active.
		Kit.Services();
		GameObject pre = Kit.Build("Preloader", typeof(PreloaderScript));
		pre.GetComponent<PreloaderScript>().levelToLoad = ScenesList.PUZZLES_MENU;
		pre.SetActive(true);
		Assert.Equal(Localizer.getString("loading"), pre.GetComponent<PreloaderScript>().loadingLabel.text);
		Host.Run(0.5f);
		Assert.Equal("PuzzlesMenu", Application.loadedLevelName);

		Kit.Cameras();
		Kit.Services();
		GameObject strip = OldPuzzleList();
		GameIcon[] tiles = strip.GetComponentsInChildren<GameIcon>();
		// 57 + 100 tiles, the same set the new list shows.
		Assert.Equal(57 + 100, tiles.Length);
		GameIcon free = OldTile(strip, "BallDrop1"), dear = OldTile(strip, "BallDrop2"), medal = OldTile(strip, "Padlock");
		Assert.Equal("ballDrop_icon", Shown(free).name);
		Assert.Equal("choose_hidden_frame", Shown(dear).name);
		Assert.False(dear.priceIconScript.textMesh.renderer.enabled);
		Assert.True(medal.pointsText.renderer.enabled && medal.checkIcon.renderer.enabled);
		Assert.Equal("700", medal.pointsText.text);
		// With the result 110 stored for Padlock, two of the three stars show.
		Assert.Equal(new[] { true, true, false }, medal.starsIconsScript.stars.Select(s => s.renderer.enabled));

		// The one-time bonus: 100 coins after a second, with its message; the dear tile becomes affordable.
		Host.Run(1f);
		Host.Step();
		// 200 + 100 = 300, and the one-time flag is set.
		Assert.Equal(300, Configuration.coins());
		Assert.True(Configuration.gotBonusZold("100easter"));
		Assert.Equal(Localizer.getString("bonusZold", new[] { "100" }), UnityEngine.Object.FindObjectOfType<MessagePopup>().textField.text);
		// At 300 coins BallDrop2 is affordable: its hidden texture and price appear.
		Assert.Equal("ballDrop_hidden", Shown(dear).name);
		Assert.True(dear.priceIconScript.textMesh.renderer.enabled);
		Assert.Equal("300", dear.priceIconScript.textMesh.text);
		UnityEngine.Object.FindObjectOfType<MessagePopup>().onOkPressed();
		Host.Step();

		// Drag between the rows: the strip follows, then Escape saves its place and goes back.
		Vector3 from = Kit.MainCamera.WorldToScreenPoint(new Vector3(0, 2.2f, 0));
		Host.Drag(new Vector2(from.x, from.y), new Vector2(from.x - 100, from.y));
		Host.Run(2f);
		float x = strip.transform.position.x;
		Assert.InRange(x, -7f, -1f);
		Kit.Escape();
		Host.Run(0.6f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
		// The stored place is truncated toward zero, e.g. -3.6 is saved as -3.
		Assert.Equal((int)x, Configuration.puzzleMenuXPosition());

		// Back in the list, the strip is where it was (the tile still on screen); no second bonus; a tile
		// tap opens its info popup.
		Kit.Cameras();
		Kit.Services();
		strip = OldPuzzleList();
		// Restored from the stored integer, not the exact dragged x.
		Assert.Equal((int)x, strip.transform.position.x);
		// Dragged far right from there, the strip stops with its first column at the left margin (8 units
		// in from the screen's edge), as from its first place.
		Host.Drag(new Vector2(from.x, from.y), new Vector2(from.x + 800, from.y));
		Host.Run(3f);
		Assert.Equal(0.5f, strip.transform.position.x, 3);
		Host.Run(1.5f);
		// Another 1.5 s gives no second bonus, because the flag was set on the first visit.
		Assert.Equal(300, Configuration.coins());
		Assert.Null(UnityEngine.Object.FindObjectOfType<MessagePopup>());
		dear = OldTile(strip, "BallDrop2");
		Kit.Tap(dear.gameObject, Kit.MainCamera);
		PuzzleInfoPopup info = UnityEngine.Object.FindObjectOfType<PuzzleInfoPopup>();
		Assert.Equal("BallDrop2", info.puzzleId);
		Assert.Equal(new[] { "Ball Drop 2", Localizer.getString("help_ballDrop_02") }, new[] { info.titleText.text, info.helpContent.text });
		Assert.True(info.buyButton.activeSelf && !info.playButton.activeSelf);
		// Tapping the info tab switches to the goals: the third frame shows and the help text
		// hides.
		Kit.Tap(info.infoButton);
		Assert.True(info.frames[2].gameObject.activeSelf && !info.helpContent.gameObject.activeSelf);
		Assert.Equal(new[] { "+24", ">100", "sec", "50" }, new[] { info.frames[0].coinsText.text, info.frames[0].amountText.text, info.frames[0].typeText.text, info.frames[2].amountText.text });

		Kit.Tap(info.buyButton);
		// Buying at 300 coins leaves 0 and unlocks the puzzle; its scene loads 0.6 s later.
		Assert.Equal(0, Configuration.coins());
		Assert.False(Configuration.isPuzzleLocked("BallDrop2"));
		Host.Run(0.6f);
		Assert.Equal("BalldropMainScene-02", Application.loadedLevelName);
	}

	// ---- the rules the menus rest on ----

	[Theory]
	[InlineData("UITest")]
	[InlineData("PuzzlesMenu")]
	[InlineData("MainMenuScene")]
	public void EscapeWithAPopupOpenClosesOnlyThePopup(string scene)
	{
		Func<bool> open;
		if (scene == "UITest")
		{
			PuzzleMenuControllerJS list = MenuTests.PuzzleList();
			// The first segment's tile, in scroll order.
			list.scrollerContent.GetChild(0).GetChild(0).GetComponent<NewGameIcon>().doClick();
			open = () => UnityEngine.Object.FindObjectOfType<PuzzlePreviewPopup>() != null;
		}
		else if (scene == "PuzzlesMenu")
		{
			MenuTests.MenuScene();
			// Marks the bonus as already given so no bonus message opens on top of the info popup.
			Configuration.gotBonusZold("100easter", true);
			Kit.Tap(OldTile(OldPuzzleList(), "BallDrop1").gameObject, Kit.MainCamera);
			open = () => UnityEngine.Object.FindObjectOfType<PuzzleInfoPopup>() != null;
		}
		else
		{
			OldMainMenu();
			// The handler is called directly; the button sits at the origin, where the mail tap
			// lands.
			Button3D(typeof(MainMenuMail), 0, 0).GetComponent<MainMenuMail>().onButtonPressed();
			open = () => UnityEngine.Object.FindObjectOfType<SharePopupScript>() != null;
		}
		Host.Step();
		Assert.True(open());
		// The count is kept so Escape can be shown to request no scene load.
		int loads = Application.levelsRequested.Count;

		Kit.Escape();
		// A full second passes so any delayed close or load would have shown up before the checks.
		Host.Run(1f);
		Assert.False(open());
		Assert.Null(UnityEngine.Object.FindObjectOfType<YesNoPopup>());
		Assert.Equal(loads, Application.levelsRequested.Count);
	}
}
