using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part for the first two scenes: the entry scene holds ZeroScript, which asks for
/// "TheFirst"; that scene holds one object with the loaders, which ask for the main menu.
/// </summary>
public static class StartUp
{
	public static string DataDir => Path.Combine(AppContext.BaseDirectory, "data");

	public static TextAsset Data(string file) => Host.Text(Path.GetFileNameWithoutExtension(file), File.ReadAllText(Path.Combine(DataDir, file)));

	/// <summary>Builds the "TheFirst" scene's object as the scene holds it, then lets it come alive.</summary>
	public static GameObject BuildTheFirst(string timeServerUrl)
	{
		GameObject go = new GameObject("TheFirst");
		go.SetActive(false);
		go.AddComponent<PuzzleData>().xmlData = Data("puzzleData.xml");
		go.AddComponent<SlidePuzzleData>().xmlData = Data("slidePuzzleData.xml");
		go.AddComponent<Localizer>().enXml = Data("en.xml");
		go.AddComponent<ServerTime>().timeServerUrl = timeServerUrl;
		go.AddComponent<PushNotificationOperations>();
		go.AddComponent<TheFirst>();
		go.SetActive(true);
		return go;
	}

	/// <summary>Runs the entry scene and the loader scene until the loader asks for the next level.</summary>
	public static GameObject Run(string timeServerUrl)
	{
		new GameObject("ZeroScript").AddComponent<ZeroScript>();
		Host.RunUntil(() => Application.loadedLevelName == Scenes.THE_FIRST, 10);
		GameObject theFirst = BuildTheFirst(timeServerUrl);
		Host.RunUntil(() => Application.loadedLevelName != Scenes.THE_FIRST, 2000);
		return theFirst;
	}

	public static void Main(string[] args)
	{
		Run(args.Length > 0 ? args[0] : "");
		Console.WriteLine("Classic puzzles loaded: " + PuzzleData.PUZZLES_IDS.Length);
		Console.WriteLine("Slide puzzles loaded: " + SlidePuzzleData.PUZZLE_DATA.Count);
		Console.WriteLine("Localised \"mainMenu_playButton\": " + Localizer.getString("mainMenu_playButton"));
		Console.WriteLine("Server time: " + ServerTime.instance.conState + (ServerTime.instance.conState == CONNECTION_STATE.Connected ? " (" + ServerTime.instance.serverTime + ")" : ""));
		Console.WriteLine("Launches counted: " + Configuration.appLaunchCounter());
		Console.WriteLine("Level asked for: " + Application.loadedLevelName);
	}
}
