/*
 * Loads puzzle configuration from XML, either the bundled xmlData asset or a download, and
 * publishes it through static fields. loadPuzzleDataXML is a coroutine that picks the source and
 * falls back to the local asset when the download reports an error; both paths build an
 * XmlDocument and hand it to parseData. parseData writes the global star multipliers and point
 * coefficients into Configuration, builds one Hashtable of settings per puzzleData element keyed
 * by its puzzleId, then replaces PUZZLE_DATA and PUZZLES_IDS. The hard-coded id list holds only
 * until parsing replaces it, while the help-key table is keyed by the same id strings the XML
 * uses.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using UnityEngine;

[Serializable]
public class PuzzleData : MonoBehaviour
{
	/// <summary>
	/// Source text for the local path; it must be assigned, for example in the Inspector, or
	/// loadLocalXml throws before any parsing.
	/// </summary>
	public TextAsset xmlData;

	/// <summary>
	/// Defaults to true, so loadPuzzleDataXML reads xmlData and makes no request unless this is set
	/// to false before the coroutine starts.
	/// </summary>
	public static bool USING_LOCAL_XML = true;

	/// <summary>
	/// Maps each puzzleId string to that puzzle's settings Hashtable; it stays empty until
	/// parseData assigns a fully built table in one step.
	/// </summary>
	public static Hashtable PUZZLE_DATA = new Hashtable();

	/// <summary>
	/// Requested only when USING_LOCAL_XML is false.
	/// </summary>
	private string PUZZLE_DATA_URL = "https://public.puzzlegallery.example/mobile/puzzle/puzzleData.xml";

	// puzzle ids
	public static string BALL_DROP_01 = "BallDrop1";
	public static string BALL_DROP_02 = "BallDrop2";
	public static string COLOR_BULBS = "ColorBulbs";
	public static string PADLOCK = "Padlock";
	public static string SLIDING_01 = "Sliding1";
	public static string LABYRINTH_01 = "Labyrinth1";
	public static string LABYRINTH_02 = "Labyrinth2";
	public static string SLIDING_02 = "Sliding2";
	public static string LABYRINTH_03 = "Labyrinth3";
	public static string LABYRINTH_04 = "Labyrinth4";
	public static string LABYRINTH_05 = "Labyrinth5";
	public static string OBJECT_LEAP = "ObjectLeap";
	public static string TANGRAM_01 = "Tangram1";
	public static string TANGRAM_02 = "Tangram2";
	public static string TANGRAM_03 = "Tangram3";
	public static string TANGRAM_04 = "Tangram4";
	public static string TANGRAM_05 = "Tangram5";
	public static string TANGRAM_06 = "Tangram6";
	public static string TANGRAM_07 = "Tangram7";
	public static string FALLING_FLOOR_01 = "FallingFloor1";
	public static string HIDDEN_OBJECTS = "HiddenObjects";
	public static string HIDDEN_OBJECTS_2 = "HiddenObjects2";
	public static string HIDDEN_OBJECTS_3 = "HiddenObjects3";
	public static string FALLING_FLOOR_02 = "FallingFloor2";
	public static string FALLING_FLOOR_03 = "FallingFloor3";
	public static string FALLING_FLOOR_04 = "FallingFloor4";
	public static string FALLING_FLOOR_05 = "FallingFloor5";
	public static string FALLING_FLOOR_06 = "FallingFloor6";
	public static string FALLING_FLOOR_07 = "FallingFloor7";
	public static string FALLING_FLOOR_08 = "FallingFloor8";
	public static string FALLING_FLOOR_09 = "FallingFloor9";
	public static string DRAWING_01 = "Drawing1";
	public static string DRAWING_02 = "Drawing2";
	public static string DRAWING_03 = "Drawing3";
	public static string DRAWING_04 = "Drawing4";
	public static string DRAWING_05 = "Drawing5";
	public static string DRAWING_06 = "Drawing6";
	public static string DRAWING_07 = "Drawing7";
	public static string TOWERS_OF_HANOI_01 = "ToH1";
	public static string TOWERS_OF_HANOI_02 = "ToH2";
	public static string TOWERS_OF_HANOI_03 = "ToH3";
	public static string KLOTSKI_01 = "Klotski1";
	public static string KLOTSKI_02 = "Klotski2";
	public static string KLOTSKI_03 = "Klotski3";
	public static string KLOTSKI_04 = "Klotski4";
	public static string KLOTSKI_05 = "Klotski5";
	public static string KLOTSKI_06 = "Klotski6";
	public static string KLOTSKI_07 = "Klotski7";
	public static string GEARS_01 = "Gears1";
	public static string GEARS_02 = "Gears2";
	public static string GEARS_03 = "Gears3";
	public static string MATCHING_01 = "Matching1";
	public static string MATCHING_02 = "Matching2";
	public static string MATCHING_03 = "Matching3";
	public static string PIPES_AND_VALVES = "PipesAndValves";
	public static string COLOR_FUSES = "ColorFuses";
	public static string HIDDEN_OBJECTS_4 = "HiddenObjects4";

	/// <summary>
	/// Same text as the key and optional element name that parseData uses for each puzzle's
	/// coming-soon flag.
	/// </summary>
	public static string COMMING_SOON = "commingSoon";

	/// <summary>
	/// Static initializers run in textual order, so this array and PUZZLE_HELP_DATA can read the id
	/// fields only because those are declared above; declared below, they would get nulls.
	/// parseData overwrites this array with the ids in XML document order, so this list and its
	/// order apply only before parsing.
	/// </summary>
	public static string[] PUZZLES_IDS = { BALL_DROP_01,
										   BALL_DROP_02,
										   COLOR_BULBS,
										   PADLOCK,
										   SLIDING_01,
										   LABYRINTH_01,
										   LABYRINTH_02,
										   SLIDING_02,
										   LABYRINTH_03,
										   LABYRINTH_04,
										   LABYRINTH_05,
										   OBJECT_LEAP,
										   TANGRAM_01,
										   TANGRAM_02,
										   TANGRAM_03,
										   TANGRAM_04,
										   FALLING_FLOOR_01,
										   HIDDEN_OBJECTS,
										   HIDDEN_OBJECTS_2,
										   FALLING_FLOOR_02,
										   FALLING_FLOOR_03,
										   FALLING_FLOOR_04,
										   FALLING_FLOOR_05,
										   FALLING_FLOOR_06,
										   DRAWING_01,
										   DRAWING_02,
										   DRAWING_03,
										   DRAWING_04,
										   TOWERS_OF_HANOI_01,
										   TOWERS_OF_HANOI_02,
										   TOWERS_OF_HANOI_03,
										   KLOTSKI_01,
										   KLOTSKI_02,
										   KLOTSKI_03,
										   KLOTSKI_04,
										   GEARS_01,
										   GEARS_02,
										   GEARS_03,
										   MATCHING_01,
										   MATCHING_02,
										   MATCHING_03,
										   PIPES_AND_VALVES,
										   COLOR_FUSES,
										   HIDDEN_OBJECTS_3,
										   TANGRAM_05,
										   TANGRAM_06,
										   TANGRAM_07,
										   DRAWING_05,              
										   DRAWING_06,              
										   DRAWING_07,              
										   KLOTSKI_05,              
										   KLOTSKI_06,              
										   KLOTSKI_07,              
										   FALLING_FLOOR_07,        
										   FALLING_FLOOR_08,        
										   FALLING_FLOOR_09,        
										   HIDDEN_OBJECTS_4     
	};


	/**
	 * Help texts
	 */
	public static Hashtable PUZZLE_HELP_DATA = new Hashtable() {	
		{BALL_DROP_01, "help_ballDrop_01"},
		{BALL_DROP_02, "help_ballDrop_02"},
		{COLOR_BULBS, "help_colorBulbs"},
		{PADLOCK, "help_padlock"},
		{SLIDING_01, "help_sliding_01"},
		{LABYRINTH_01, "help_labyrinth_01"},
		{LABYRINTH_02, "help_labyrinth_02"},
		{SLIDING_02, "help_sliding_02"},
		{LABYRINTH_03, "help_labyrinth_03"},
		{LABYRINTH_04, "help_labyrinth_04"},
		{LABYRINTH_05, "help_labyrinth_05"},
		{OBJECT_LEAP, "help_objectLeap"},
		{TANGRAM_01, "help_tangram_01"},
		{TANGRAM_02, "help_tangram_02"},
		{TANGRAM_03, "help_tangram_03"},
		{TANGRAM_04, "help_tangram_04"},
		{FALLING_FLOOR_01, "help_fallingFloor_01"},
		{HIDDEN_OBJECTS, "help_hiddenObjects"},
		{HIDDEN_OBJECTS_2, "help_hiddenObjects_2"},
		{FALLING_FLOOR_02, "help_fallingFloor_02"},
		{FALLING_FLOOR_03, "help_fallingFloor_03"},
		{FALLING_FLOOR_04, "help_fallingFloor_04"},
		{FALLING_FLOOR_05, "help_fallingFloor_05"},
		{FALLING_FLOOR_06, "help_fallingFloor_06"},
		{DRAWING_01, "help_drawing_01"},
		{DRAWING_02, "help_drawing_02"},
		{DRAWING_03, "help_drawing_03"},
		{DRAWING_04, "help_drawing_04"},
		{TOWERS_OF_HANOI_01, "help_toh_01"},
		{TOWERS_OF_HANOI_02, "help_toh_02"},
		{TOWERS_OF_HANOI_03, "help_toh_03"},
		{GEARS_01, "help_gears_01"},
		{GEARS_02, "help_gears_02"},
		{GEARS_03, "help_gears_03"},
		{KLOTSKI_01, "help_klotski_01"},
		{KLOTSKI_02, "help_klotski_02"},
		{KLOTSKI_03, "help_klotski_03"},
		{KLOTSKI_04, "help_klotski_04"},
		{MATCHING_01, "help_matching_01"},
		{MATCHING_02, "help_matching_02"},
		{MATCHING_03, "help_matching_03"},
		{PIPES_AND_VALVES, "help_pipesAndValves"},
		{COLOR_FUSES, "help_colorFuses"},
		{HIDDEN_OBJECTS_3, "help_hiddenObjects_3"},
		{TANGRAM_05, "help_tangram_05"},
		{TANGRAM_06, "help_tangram_06"},
		{TANGRAM_07, "help_tangram_07"},
		{DRAWING_05, "help_drawing_05"},
		{DRAWING_06, "help_drawing_06"},
		{DRAWING_07, "help_drawing_07"},
		{KLOTSKI_05, "help_klotski_05"},
		{KLOTSKI_06, "help_klotski_06"},
		{KLOTSKI_07, "help_klotski_07"},
		{FALLING_FLOOR_07, "help_fallingFloor_07"},
		{FALLING_FLOOR_08, "help_fallingFloor_08"},
		{FALLING_FLOOR_09, "help_fallingFloor_09"},
		{HIDDEN_OBJECTS_4, "help_hiddenObjects_4"}
	};

	/// <summary>
	/// Must be started through StartCoroutine for the web path to resume after the download; on the
	/// local path the whole load finishes in the first step, since nothing is yielded.
	/// </summary>
	public IEnumerator loadPuzzleDataXML()
	{
		if (USING_LOCAL_XML) 
			// load local file
			loadLocalXml();
		else 
		{
			// load file with www object
			WWW www = new WWW(PUZZLE_DATA_URL);
			
			yield return www;
			
			// Only a reported transport error reaches the fallback branch; a response that arrives
			// but is not well-formed XML makes LoadXml throw, which ends the coroutine without
			// loading the local file.
			if (www.error == null) {
				print("LOAD XML FROM WEB");
				// create new XmlDocument
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver keeps XmlDocument from fetching any external DTD or entity that
				// the downloaded XML references.
				xmlDoc.XmlResolver = null;
				
				// fill document with the text data
				xmlDoc.LoadXml(www.text);
				
				// parse data
				parseData(xmlDoc);
				
			} else {
				// Logs the error and then reads the bundled asset, so a failed download still
				// leaves puzzle data loaded.
				Debug.Log("ERROR: " + www.error);
				// loads local file
				loadLocalXml();
			}
		}
	}
	
	/**
	 *	Loads local xml file and parses its data
	 */
	private void loadLocalXml(){
		print("LOAD LOCAL XML");
		// create new XmlDocument
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		// fill document with the text data
		xmlDoc.LoadXml(xmlData.text);
		// parse data
		parseData(xmlDoc);
	}
	
	/**
	 * Parses the xml data from document
	 */
	private void parseData(XmlDocument xmlDoc){
		// retrive basic info
		Configuration.STARS_MULTIPLIER_BRONZE = float.Parse(xmlDoc.SelectSingleNode("puzzles/starsMultiplierBronze").InnerText, CultureInfo.InvariantCulture);
		// Each global value is required: a missing element makes SelectSingleNode return null and
		// InnerText throw. InvariantCulture makes "1.5" parse as 1.5 under every device locale.
		// These writes happen before the loop, so a later throw leaves them updated while
		// PUZZLE_DATA and PUZZLES_IDS keep their previous contents.
		Configuration.STARS_MULTIPLIER_SILVER = float.Parse(xmlDoc.SelectSingleNode("puzzles/starsMultiplierSilver").InnerText, CultureInfo.InvariantCulture);
		Configuration.STARS_MULTIPLIER_GOLD = float.Parse(xmlDoc.SelectSingleNode("puzzles/starsMultiplierGold").InnerText, CultureInfo.InvariantCulture);
		Configuration.POINTS_COEF_1 = float.Parse(xmlDoc.SelectSingleNode("puzzles/pointsCoef1").InnerText, CultureInfo.InvariantCulture);
		Configuration.POINTS_COEF_2 = float.Parse(xmlDoc.SelectSingleNode("puzzles/pointsCoef2").InnerText, CultureInfo.InvariantCulture);
		
		// Built separately and assigned to PUZZLE_DATA only after every puzzle element has parsed.
		Hashtable data = new Hashtable();

		// Grows as ids are pushed and is converted to string[] at the end; with no puzzleData
		// elements, both outputs end up empty.
		UnityScript.Lang.Array ids = new UnityScript.Lang.Array();

		string puzzleId;
		// retrieve puzzles info
		foreach(XmlNode puzzle in xmlDoc.SelectNodes("puzzles/puzzleData")) {
			
			// store puzzle in temporal hashtable
			Hashtable puzzleData = new Hashtable();
			
			// retrieve basic info
			puzzleId = puzzle.SelectSingleNode("puzzleId").InnerText;
			// A duplicate puzzleId is pushed here a second time while data keeps only the last
			// entry for it, so the id list would name it twice.
			ids.Push(puzzleId);
			// Any type text other than exactly "time" becomes PuzzleType.Moves, so a typo silently
			// selects Moves.
			puzzleData["type"] = (puzzle.SelectSingleNode("type").InnerText == "time") ? PuzzleType.Timed : PuzzleType.Moves;
			// targetSilver, targetGold, price, timeLimit and maxZold use int.Parse, so a value
			// such as "12.5" or an empty element throws FormatException and aborts the whole
			// parse.
			puzzleData["targetSilver"] = int.Parse(puzzle.SelectSingleNode("targetSilver").InnerText, CultureInfo.InvariantCulture);
			puzzleData["targetGold"] = int.Parse(puzzle.SelectSingleNode("targetGold").InnerText, CultureInfo.InvariantCulture);
			puzzleData["price"] = int.Parse(puzzle.SelectSingleNode("price").InnerText, CultureInfo.InvariantCulture);
			// Texture fields are stored as the raw element text, with no check.
			puzzleData["iconTexture"] = puzzle.SelectSingleNode("iconTexture").InnerText;
			puzzleData["hiddenTexture"] = puzzle.SelectSingleNode("hiddenTexture").InnerText;
			// Only the exact, case-sensitive text "true" gives true; "True" or "1" store false.
			puzzleData["unlockedDefault"] = (puzzle.SelectSingleNode("unlockedDefault").InnerText == "true");
			
			// retrieve time limit
			puzzleData["timeLimit"] = int.Parse(puzzle.SelectSingleNode("timeLimit").InnerText, CultureInfo.InvariantCulture);

			// retrieve specific puzzle multipliers
			puzzleData["difMultiplier"] = float.Parse(puzzle.SelectSingleNode("difMultiplier").InnerText, CultureInfo.InvariantCulture);
			puzzleData["maxZold"] = int.Parse(puzzle.SelectSingleNode("maxZold").InnerText, CultureInfo.InvariantCulture);

			// Coming soon info
			bool commingSoon = false;
			// The only optional element: when it is absent, the flag stays false instead of
			// throwing.
			if(puzzle.SelectSingleNode("commingSoon") != null)
				commingSoon = puzzle.SelectSingleNode("commingSoon").InnerText == "true";
			puzzleData["commingSoon"] = commingSoon;
			
			// save puzzle to data's hashtable
			data[puzzleId] = puzzleData;
		}
		
		// save data to puzzlesData
		PUZZLE_DATA = data;
		// save id list
		PUZZLES_IDS = (string[])ids.ToBuiltin(typeof(string));
		
	}
}
