/*
 * Exercises scene-level behaviour in a simulated world: faders and level loaders, theme and
 * background music with the sound switch, the tilt-driven camera and background, the sky, HUD
 * alignment and decorative animations, and scene bookkeeping, device flags and font localization.
 * Each test builds objects through Kit, advances time with Host.Step, Steps or Run, and checks
 * positions, alpha values, loaded level names and saved settings against worked numbers. Two tests
 * spawn a second fader or music object later and expect the first one to survive while the copy is
 * removed.
 */
using System.Collections.Generic;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class SceneHelpersTests : WorldTest
{
	/// <summary>
	/// Passes when actual lies in the closed range expected ± within; with the default 0.01,
	/// Near(0.5f, 0.505f) passes and Near(0.5f, 0.52f) fails.
	/// </summary>
	static void Near(float expected, float actual, float within = 0.01f) => Assert.InRange(actual, expected - within, expected + within);

	/// <summary>Cameras, taps (input with the ad service it reads) and fonts.</summary>
	static void Scene()
	{
		Kit.Cameras();
		Kit.Live("Input", typeof(CursorUtils), typeof(InteractionUtils));
		Kit.Live("Services", typeof(HeyzapOperations));
		Kit.Live("FontLocalizer", typeof(FontLocalizer));
	}

	[Fact]
	public void FadersFadeAndTheLoadersAskForTheirLevelAfterTheFade()
	{
		Kit.Catalogues();
		Scene();
		// The fader starts hidden, and its overlay is enabled only once a fade is requested.
		BlackFader fader = Kit.Live("BlackFader", typeof(BlackFader)).GetComponent<BlackFader>();
		Assert.False(fader.guiTex.enabled);
		GameObject go = Kit.Build("GoToPuzzles", typeof(GoToScene), typeof(BoxCollider));
		go.GetComponent<GoToScene>().levelToLoad = ScenesList.PUZZLES_MENU;
		go.SetActive(true);
		Host.Step();

		// Tapping the loader starts the fade to black, but the level must stay on the main menu
		// until the fade ends: after 0.25 s alpha is strictly between 0 and 1, and after 0.5 s it
		// is exactly 1.
		Kit.Tap(go, Kit.MainCamera);
		Assert.True(fader.guiTex.enabled);
		Host.Run(0.25f);
		Assert.InRange(fader.guiTex.color.a, 0.01f, 0.99f);
		Assert.Equal(Scenes.NEW_MAIN_MENU, Application.loadedLevelName);
		Host.Run(0.25f);
		Assert.Equal(1f, fader.guiTex.color.a);
		// The level switch is expected within two frames after alpha reaches 1.
		Host.Steps(2);
		Assert.Equal(Scenes.PUZZLES_MENU, Application.loadedLevelName);

		Kit.Live("FontLocalizer", typeof(FontLocalizer));
		// The preloader fades the other way: at 0.25 s the old level is still loaded, and by 0.5 s
		// the new level is in and the overlay alpha is back to 0.
		GameObject preloader = Kit.Build("Preloader", typeof(PreloaderScript));
		preloader.GetComponent<PreloaderScript>().levelToLoad = ScenesList.MAIN_MENU;
		preloader.SetActive(true);
		Assert.Equal("Loading...", preloader.GetComponent<PreloaderScript>().loadingLabel.text);
		Host.Run(0.25f);
		Assert.InRange(fader.guiTex.color.a, 0.01f, 0.99f);
		Assert.Equal(Scenes.PUZZLES_MENU, Application.loadedLevelName);
		Host.Run(0.25f);
		Assert.Equal(Scenes.MAIN_MENU, Application.loadedLevelName);
		Assert.Equal(0f, fader.guiTex.color.a);

		NewBlackFader uiFader = Kit.Live("NewBlackFader", typeof(NewBlackFader)).GetComponent<NewBlackFader>();
		Assert.False(uiFader.guiTex.gameObject.activeSelf);
		// The UI fader is shown as soon as fadeIn starts and reaches full opacity within 0.5 s;
		// fadeOut needs up to 0.6 s to reach 0 and then deactivates the overlay.
		uiFader.StartCoroutine(uiFader.fadeIn());
		Assert.True(uiFader.guiTex.gameObject.activeSelf);
		Host.Run(0.5f);
		Assert.Equal(1f, uiFader.guiTex.color.a);
		uiFader.StartCoroutine(uiFader.fadeOut());
		Host.Run(0.6f);
		Assert.Equal(0f, uiFader.guiTex.color.a);
		Assert.False(uiFader.guiTex.gameObject.activeSelf);
		// A later fade for a scene change shows the overlay again.
		uiFader.StartCoroutine(uiFader.fadeIn());
		Assert.True(uiFader.guiTex.isActiveAndEnabled);
		// The scene holding the fader is loaded again: its own fader is a duplicate and goes.
		Kit.Live("NewBlackFader", typeof(NewBlackFader));
		Host.Step();
		// Exactly one NewBlackFader must remain, and it must be the first one, so removing the
		// duplicate keeps the existing instance rather than the newest.
		Assert.Same(uiFader, Assert.Single(Object.FindObjectsOfType<NewBlackFader>()));
	}

	[Fact]
	public void ThemeWaitsAndPausesOnLoadMusicStartsAndStopsSoundSwitchPersists()
	{
		Scene();
		// Sound is switched off before the theme starts, so the listener volume begins at 0 and
		// the switch shows its off state.
		Configuration.soundIsOn(false);
		GameObject themeObject = Kit.Build("Theme", typeof(MainSound));
		MainSound theme = themeObject.GetComponent<MainSound>();
		theme.MainAudio.clip = new AudioClip { length = 60f };
		themeObject.SetActive(true);
		Assert.Equal(0f, AudioListener.volume);
		SoundOnOff sound = Kit.Live("SoundSwitch", typeof(SoundOnOff)).GetComponent<SoundOnOff>();
		Assert.False(sound.soundOn.activeSelf);
		Assert.True(sound.soundOff.activeSelf);

		// Tapping the off icon turns sound on (volume 1, icons swap); tapping the on icon turns it
		// off again and stores 0 under the soundIsOn preference key.
		Kit.Tap(sound.soundOff);
		Assert.True(Configuration.soundIsOn());
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(sound.soundOn.activeSelf);
		Assert.False(sound.soundOff.activeSelf);
		Kit.Tap(sound.soundOn);
		Assert.Equal(0, PlayerPrefs.GetInt("soundIsOn"));
		Assert.Equal(0f, AudioListener.volume);

		// The theme does not play at once; it is expected to start within one simulated second.
		Assert.False(theme.MainAudio.isPlaying);
		Host.Run(1f);
		Assert.True(theme.MainAudio.isPlaying);
		GameObject musicObject = Kit.Live("Music", typeof(BackgroundSound));
		musicObject.audio.clip = new AudioClip { length = 60f };
		BackgroundSound.instance.startMusic();
		// Loading another level stops the theme while the background music keeps playing across
		// the load.
		Application.LoadLevel(Scenes.PUZZLES_MENU);
		Assert.False(theme.MainAudio.isPlaying);
		Assert.True(BackgroundSound.instance.audio.isPlaying);
		// A scene with its own music object: that one goes, the playing one stays.
		Kit.Live("Music", typeof(BackgroundSound));
		Host.Step();
		Assert.Same(musicObject, Assert.Single(Object.FindObjectsOfType<BackgroundSound>()).gameObject);
		BackgroundSound.instance.stopMusic();
		Assert.False(musicObject.audio.isPlaying);
	}

	[Fact]
	public void TiltMovesTheCameraAndScrollsTheBackground()
	{
		// Acceleration (0.5, 0.4) moves the camera from its start at (0, 0, -10): x goes to 0.5
		// and z to -10 + 0.4 = -9.6, and the background texture scrolls horizontally only.
		Host.Acceleration(new Vector3(0.5f, 0.4f, 0f));
		Kit.Live("Tilt", typeof(TiltUtils));
		GameObject cam = Kit.Live("Camera", typeof(Camera), typeof(CameraTilt));
		cam.transform.position = new Vector3(0, 0, -10);
		GameObject background = Kit.Live("Background", typeof(MeshRenderer), typeof(BackgroundEffect));

		Host.Run(3f);

		Near(0.5f, cam.transform.position.x);
		Near(-9.6f, cam.transform.position.z);
		Assert.InRange(background.renderer.material.mainTextureOffset.x, 0.3f, 0.5f);
		Assert.Equal(0f, background.renderer.material.mainTextureOffset.y);

		// Tilted the other way, the camera moves toward the minimum limits.
		Host.Acceleration(new Vector3(-0.5f, -0.4f, 0f));
		// Four seconds gives the camera time to cross from +0.5 to -0.5 and from -9.6 to -10 - 0.4
		// = -10.4.
		Host.Run(4f);
		Near(-0.5f, cam.transform.position.x);
		Near(-10.4f, cam.transform.position.z);
	}

	[Fact]
	public void BackgroundsAlignersAndDecorationsMove()
	{
		Kit.Catalogues();
		Kit.Cameras();
		Kit.SunPath();
		GameBackgroundEffect sky = Kit.Background();
		string id = PuzzleData.PUZZLES_IDS[0];
		// The puzzle's time limit T drives the sun checks: runs of 20 + 20 + (T/2 - 40) seconds
		// put the clock at T/2, where the sun is near y = 3, and another T/2 brings it to x = 5.
		int timeLimit = (int)((System.Collections.Hashtable)PuzzleData.PUZZLE_DATA[id])["timeLimit"];
		sky.setPuzzleId(id);
		// The clouds move toward the middle: cloud1 goes from -7 at 20 s to 0 at 40 s, and cloud2
		// from 7 to 2.
		Host.Run(20f, 0.25f);
		Near(-7f, sky.cloud1.transform.position.x);
		Near(7f, sky.cloud2.transform.position.x);
		Host.Run(20f, 0.25f);
		Near(0f, sky.cloud1.transform.position.x);
		Near(2f, sky.cloud2.transform.position.x);
		Host.Run(timeLimit / 2f - 40f, 0.25f);
		Near(3f, sky.sun.transform.position.y, 0.1f);
		Host.Run(timeLimit / 2f, 0.25f);
		Near(5f, sky.sun.transform.position.x);

		// Right/top alignment anchors the object to the screen's top-right corner, projected at
		// depth 10 through the HUD camera, then shifts it inward by baseX = 1 and baseY = 0.5.
		GameObject hud = Kit.Build("Corner", typeof(HUDAlign));
		HUDAlign align = hud.GetComponent<HUDAlign>();
		align.hAlign = HAlign.Right;
		align.vAlign = VAlign.Top;
		align.baseX = 1f;
		align.baseY = 0.5f;
		hud.SetActive(true);
		Vector3 corner = Kit.HudCam.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 10));
		Near(corner.x - 1f, hud.transform.position.x);
		Near(corner.y - 0.5f, hud.transform.position.y);

		GameObject title = Kit.Live("Title", typeof(TitleScript));
		// The title starts at y = 7 and is expected to have descended to 0 by frame 64.
		Assert.Equal(7f, title.transform.position.y);
		GameObject loading = Kit.Live("Loading", typeof(LoadingEffect));
		GameObject chimneyObject = Kit.Build("Chimney", typeof(ChimneyAnimatorJS));
		ChimneyAnimatorJS chimney = chimneyObject.GetComponent<ChimneyAnimatorJS>();
		chimney.delay = 1f;
		chimneyObject.SetActive(true);
		GameObject gears = Kit.Build("Gears", typeof(GearMover));
		GearMover mover = gears.GetComponent<GearMover>();
		mover.GearList = new List<RectTransform> { (RectTransform)Host.Child(gears, "g0", typeof(RectTransform)).transform, (RectTransform)Host.Child(gears, "g1", typeof(RectTransform)).transform };
		mover.RotateClockwiseList = new List<bool> { true, false };
		mover.RotationSpeed = 2f;
		gears.SetActive(true);

		// RotationSpeed 2 over 10 frames gives 20 degrees: the clockwise gear reads 360 - 20 =
		// 340, and the counter-clockwise one reads 20.
		Host.Steps(10);
		Near(340f, mover.GearList[0].eulerAngles.z);
		Near(20f, mover.GearList[1].eulerAngles.z);
		// Frame counts add up: 10 + 54 = 64 for the title and the first loading reading, 64 + 35 =
		// 99 for the chimney puff, and 99 + 29 = 128 when the chimney scale has returned to 1.
		Host.Steps(54);
		Near(0f, title.transform.position.y);
		Near(300f, loading.transform.eulerAngles.y);
		Host.Steps(35);
		Assert.True(chimney.Particles.isPlaying);
		Assert.True(chimneyObject.transform.localScale.x > 1.01f);
		Host.Steps(29);
		Near(60f, loading.transform.eulerAngles.y);
		Near(1f, chimneyObject.transform.localScale.x);

		GameObject top = Kit.Build("TopPipe", typeof(TopPipeAccessoriesSelector));
		TopPipeAccessoriesSelector topSelector = top.GetComponent<TopPipeAccessoriesSelector>();
		// With three chimneys and activeChimneys = 2, the selector either shows its gears and no
		// chimney, or one to two chimneys; the assertion accepts both outcomes because the choice
		// is not fixed.
		topSelector.Chimneys = new List<GameObject> { Kit.Button(top, "c0"), Kit.Button(top, "c1"), Kit.Button(top, "c2") };
		topSelector.activeChimneys = 2;
		top.SetActive(true);
		int chimneysShown = topSelector.Chimneys.FindAll(c => c.activeSelf).Count;
		Assert.True(topSelector.Gears.activeSelf ? chimneysShown == 0 : chimneysShown >= 1 && chimneysShown <= 2);
		GameObject bottom = Kit.Build("BottomPipe", typeof(BottomPipeAccessoriesSelector));
		BottomPipeAccessoriesSelector bottomSelector = bottom.GetComponent<BottomPipeAccessoriesSelector>();
		// For the bottom selector the check only requires one or two of its three gears to be
		// visible.
		bottomSelector.Gears = new List<GameObject> { Kit.Button(bottom, "g0"), Kit.Button(bottom, "g1"), Kit.Button(bottom, "g2") };
		bottomSelector.activeGears = 2;
		bottom.SetActive(true);
		Assert.InRange(bottomSelector.Gears.FindAll(g => g.activeSelf).Count, 1, 2);
	}

	[Fact]
	public void SceneEventDeviceFlagsIdsAndLocalizedFonts()
	{
		Kit.Catalogues();
		Scene();
		// Saving the scene records it as the last scene and opens a timed SCENE_BEGIN analytics
		// event with a Scene parameter; destroying the saver must end that timed event.
		GameObject saver = Kit.Build("SaveScene", typeof(SaveCurrentScene));
		saver.GetComponent<SaveCurrentScene>().currentScene = ScenesList.PUZZLES_MENU;
		saver.SetActive(true);
		Host.Step();
		Assert.Equal(Scenes.PUZZLES_MENU, Configuration.lastScene());
		var begin = FlurryAnalytics.events.Find(e => e.name == FlurryEvents.SCENE_BEGIN);
		Assert.True(begin.timed);
		Assert.Equal(Scenes.PUZZLES_MENU, begin.parameters["Scene"]);
		Object.Destroy(saver);
		Host.Step();
		Assert.Equal(new[] { FlurryEvents.SCENE_BEGIN }, FlurryAnalytics.endedTimedEvents);

		// Tapping ClearData logs the button press with False and leaves the last scene intact, so
		// the state saved above survives.
		GameObject clear = Kit.Live("ClearData", typeof(ClearSavedData), typeof(BoxCollider));
		Host.Step();
		Kit.Tap(clear, Kit.MainCamera);
		Assert.Contains("onButtonPressed  :: False", Debug.lines);
		Assert.Equal(Scenes.PUZZLES_MENU, Configuration.lastScene());

		Screen.autorotateToPortrait = Screen.autorotateToLandscapeLeft = TouchScreenKeyboard.autorotateToLandscapeRight = true;
		// All three autorotation flags are set to true first so the test can see RotationFix turn
		// each one off; with canSleep false it also forces NeverSleep.
		GameObject rotation = Kit.Build("RotationFix", typeof(RotationFix));
		rotation.GetComponent<RotationFix>().canSleep = false;
		rotation.SetActive(true);
		Host.Step();
		Assert.False(Screen.autorotateToPortrait || Screen.autorotateToLandscapeLeft || TouchScreenKeyboard.autorotateToLandscapeRight);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Restores the default so that later tests do not inherit a screen that never sleeps.
		Screen.sleepTimeout = SleepTimeout.SystemSetting;

		GameObject demo = Kit.Live("OpenUDID", typeof(Cshp_Demo_OpenUDID));
		Host.Step();
		Assert.Equal("My iOS Device's Open UDID:   " + OpenUDID.value(), demo.guiText.text);

		StoreLocalizer store = Kit.Live("Store", typeof(StoreLocalizer)).GetComponent<StoreLocalizer>();
		Host.Step();
		Assert.Equal(FontLocalizer.instance.FACEBOLF_LATIN_CYRILLIC_FONT, store.BuyZoldText.font);
		Assert.Equal("Buy Zold", store.BuyZoldText.text);
		Assert.Equal(FontLocalizer.instance.FONT_MAT_ARIAL_BLACK_YELLOW, FontLocalizer.getFontColor(FontType.Normal, FontColor.Yellow));
		Assert.Equal(FontLocalizer.instance.FONT_MAT_ARIAL_BLACK_RED, FontLocalizer.getFontColor(FontType.Normal, FontColor.Red));
		Assert.Equal(FontLocalizer.instance.FONT_MAT_ARIAL_BLACK_GREY, FontLocalizer.getFontColor(FontType.Normal, FontColor.Grey));
		// getCountryId maps each system language to a two-letter code, and these four pairs are
		// checked together.
		Assert.Equal(new[] { "lt", "no", "it", "hu" }, new[] { SystemLanguage.Lithuanian, SystemLanguage.Norwegian, SystemLanguage.Italian, SystemLanguage.Hungarian }.Select(Configuration.getCountryId));
		// After the system language is switched to Japanese, a new localizer is created, and the
		// static getters are expected to return its Japanese font and yellow material.
		Object.Destroy(FontLocalizer.instance.gameObject);
		Host.Step();
		Application.systemLanguage = SystemLanguage.Japanese;
		Kit.Live("FontLocalizer", typeof(FontLocalizer));
		Assert.Equal(FontLocalizer.instance.JP_FONT, FontLocalizer.getFont(FontType.Special));
		Assert.Equal(FontLocalizer.instance.FONT_MAT_JP_FONT_YELLOW, FontLocalizer.getFontColor(FontType.Normal, FontColor.Yellow));
	}
}
