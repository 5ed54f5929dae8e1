/*
 * Checks start-up: StartUp.Run loads the entry scene and loader, and the tests then check what the
 * loader fills in. That covers the puzzle catalogues, localized strings, the launch counter and
 * the time server result for an answering server and an unreachable one. The puzzle XML parser is
 * also tested on its own by feeding a PuzzleData component a hand-built document.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class StartUpTests : WorldTest
{
	[Fact]
	public void EntrySceneThenLoaderLoadEverythingAndAskForTheMainMenu()
	{
		StartUp.Run("");

		// The entry scene is loaded first, and the main menu is requested after it.
		Assert.Equal(new[] { "TheFirst", "NewMainMenu" }, Application.levelsRequested);
		Assert.Equal(57, PuzzleData.PUZZLES_IDS.Length);
		Assert.Equal(57, PuzzleData.PUZZLE_DATA.Count);
		Assert.Equal(25, SlidePuzzleData.PUZZLE_IDS_EXPERT.Length);
		// The first start-up counts one launch.
		Assert.Equal(1, Configuration.appLaunchCounter());
		Assert.Equal("Play", Localizer.getString("mainMenu_playButton"));
		// The array argument fills the placeholder in the string, so "3" gives "Level 3".
		Assert.Equal("Level 3", Localizer.getString("resultScreen_levelLabel", new string[] { "3" }));
		// The loader object outlives the level load, as its coroutine and OnApplicationQuit need.
		Assert.NotNull(GameObject.Find("TheFirst"));
	}

	[Fact]
	public void TimeServerAnsweringGivesTheServerTime()
	{
		using Loopback server = new Loopback("1781000000\n");
		// The server reply's trailing newline has to be tolerated when it is parsed as the time.
		StartUp.Run(server.Url);

		Assert.Equal(CONNECTION_STATE.Connected, ServerTime.instance.conState);
		Assert.Equal(1781000000, ServerTime.instance.serverTime);
		Assert.Equal("NewMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void TimeServerUnreachableStillOpensTheMenu()
	{
		// Start-up goes on to the main menu even when the time request fails.
		StartUp.Run(Loopback.Closed());

		Assert.Equal(CONNECTION_STATE.ConnectionFailed, ServerTime.instance.conState);
		Assert.Equal("NewMainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void MissingStringKeyGivesNull()
	{
		StartUp.Run("");
		Assert.Null(Localizer.getString("no_such_key"));
	}

	[Fact]
	public void PuzzleTypeAndOptionalComingSoonAreParsed()
	{
		// Builds one puzzleData element with fixed fields and lets the caller add the type and
		// extra elements.
		string Entry(string id, string type, string extra) =>
			"<puzzleData><puzzleId>" + id + "</puzzleId><type>" + type + "</type><targetSilver>20</targetSilver><targetGold>10</targetGold>" +
			"<price>5</price><iconTexture>i</iconTexture><hiddenTexture>h</hiddenTexture><unlockedDefault>true</unlockedDefault>" +
			"<timeLimit>30</timeLimit><difMultiplier>1.5</difMultiplier><maxZold>100</maxZold>" + extra + "</puzzleData>";
		string xml = "<puzzles><starsMultiplierBronze>1</starsMultiplierBronze><starsMultiplierSilver>2</starsMultiplierSilver>" +
			"<starsMultiplierGold>3</starsMultiplierGold><pointsCoef1>4</pointsCoef1><pointsCoef2>5</pointsCoef2>" +
			Entry("A", "time", "<commingSoon>true</commingSoon>") + Entry("B", "Time", "") + "</puzzles>";
		GameObject go = new GameObject("data");
		PuzzleData data = go.AddComponent<PuzzleData>();
		data.xmlData = Host.Text("puzzleData", xml);
		// The assertions follow without a Host step, so the parse is expected to be done when
		// StartCoroutine returns.
		data.StartCoroutine(data.loadPuzzleDataXML());

		Hashtable a = (Hashtable)PuzzleData.PUZZLE_DATA["A"], b = (Hashtable)PuzzleData.PUZZLE_DATA["B"];
		Assert.Equal(new[] { "A", "B" }, PuzzleData.PUZZLES_IDS);
		Assert.Equal(PuzzleType.Timed, a["type"]);
		// "Time" gives Moves rather than Timed, so the type match is case-sensitive.
		Assert.Equal(PuzzleType.Moves, b["type"]);
		Assert.Equal(true, a["commingSoon"]);
		// A missing commingSoon element reads as false.
		Assert.Equal(false, b["commingSoon"]);
		Assert.Equal(1.5f, b["difMultiplier"]);
	}
}
