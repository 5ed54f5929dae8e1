/*
 * Loads puzzle definitions from XML into static tables that other code reads. The coroutine either
 * parses the TextAsset assigned in the inspector or downloads the XML and parses that, falling
 * back to the TextAsset when the download reports an error. Parsing writes scoring constants into
 * Configuration and then builds a Hashtable per puzzle, keyed by puzzle id, plus one id array per
 * difficulty tier. The static tables are replaced only after every puzzle node has been read.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class SlidePuzzleData : MonoBehaviour {

	public TextAsset xmlData;
	public static bool USING_LOCAL_XML = true;
	string PUZZLE_DATA_URL = "http://public.example/mobile/slidemeout/puzzleData.xml";

	public static string[] PUZZLE_IDS_EASY = new string[0];
	public static string[] PUZZLE_IDS_MEDIUM = new string[0];
	public static string[] PUZZLE_IDS_HARD = new string[0];
	public static string[] PUZZLE_IDS_EXPERT = new string[0];
	public static Hashtable PUZZLE_DATA = new Hash();
	
	/// <summary>
	/// Must be started as a coroutine for the remote branch to work, because it yields until the
	/// download finishes. In local mode it parses at once and ends without yielding.
	/// </summary>
	public virtual IEnumerator loadPuzzleDataXML() {
		if(USING_LOCAL_XML)
		{
			loadLocalXml();
		}
		else
		{
			WWW www = new WWW(PUZZLE_DATA_URL);
			yield return www;

			if(www.error == null)
			{
				XmlDocument xmlDoc = new XmlDocument();
				// A null resolver means the parser fetches no external DTDs or entities while
				// loading the XML text.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(www.data);

				this.parseData(xmlDoc);
			}
			else
			{
				// Logs the error and parses the bundled asset instead, so puzzle data is still
				// loaded when the download fails.
				Debug.Log(RuntimeServices.op_Addition("ERROR: ", www.error));
				loadLocalXml();
			}
		}
	}
	
	/// <summary>
	/// Needs xmlData to be assigned; parsing goes through the same parseData path as the downloaded
	/// XML.
	/// </summary>
	void loadLocalXml() {
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		xmlDoc.LoadXml(xmlData.text);
		parseData(xmlDoc);
	}
	
	/// <summary>
	/// Every field except commingSoon is required. SelectSingleNode returns null for a missing
	/// element, and reading InnerText on it throws, which ends parsing before the static tables
	/// below are replaced.
	/// </summary>
	void parseData(XmlDocument xmlDoc) {
		Configuration.STARS_MULTIPLIER_BRONZE = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierBronze").InnerText);
		Configuration.STARS_MULTIPLIER_SILVER = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierSilver").InnerText);
		Configuration.STARS_MULTIPLIER_GOLD = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/starsMultiplierGold").InnerText);
		
		Configuration.POINTS_COEF_1 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef1").InnerText);
		Configuration.POINTS_COEF_2 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef2").InnerText);
		Configuration.POINTS_COEF_3 = UnityBuiltins.parseFloat(xmlDoc.SelectSingleNode("puzzles/pointsCoef3").InnerText);
		
		// These are built locally and published together at the end, so a partial parse never
		// replaces the previous static data.
		Hashtable puzzles = new Hashtable();
		Array ids_easy = new Array();
		Array ids_medium = new Array();
		Array ids_hard = new Array();
		Array ids_expert = new Array();

		XmlNode puzzleNode;

		// for each PUZZLE
		IEnumerator puzzleEnumerator = UnityRuntimeServices.GetEnumerator(xmlDoc.SelectNodes("puzzles/puzzleData"));
		while (puzzleEnumerator.MoveNext()) {
			object puzzleItem = puzzleEnumerator.Current;
			if (!(puzzleItem is XmlNode)) {
				puzzleItem = RuntimeServices.Coerce(puzzleItem, typeof(XmlNode));
			}
			puzzleNode = (XmlNode)puzzleItem;
			Hashtable puzzle = new Hashtable();
			string puzzleId = puzzleNode.SelectSingleNode("puzzleId").InnerText;
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			string puzzleType = puzzleNode.SelectSingleNode("type").InnerText;
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);

			// Any type text other than "time", including a different case, is stored as
			// PuzzleType.Moves.
			puzzle["type"] = ((puzzleType == "time") ? (PuzzleType.Timed) : (PuzzleType.Moves));
			// Numeric fields are stored as int or float, so readers must cast each Hashtable value
			// back to the matching type.
			int target_silver = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("targetSilver").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["targetSilver"] = target_silver;
			int target_gold = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("targetGold").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["targetGold"] = target_gold;
			int price = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("price").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["price"] = price;
	        int target_2stars = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("target2Stars").InnerText);
	        UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
	        puzzle["target2Stars"] = target_2stars;
	        int target_3stars = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("target3Stars").InnerText);
	        UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
	        puzzle["target3Stars"] = target_3stars;
			// Only the exact text "true" gives true; "True" or "1" is stored as false.
			bool unlocked = puzzleNode.SelectSingleNode("unlockedDefault").InnerText == "true";
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["unlockedDefault"] = unlocked;
			float difMultiplier = UnityBuiltins.parseFloat(puzzleNode.SelectSingleNode("difMultiplier").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["difMultiplier"] = difMultiplier;
			bool commingSoon = false;
			// commingSoon is the one optional element; if it is absent, the value stays false.
			if(puzzleNode.SelectSingleNode("commingSoon") != null)
			{
				commingSoon = puzzleNode.SelectSingleNode("commingSoon").InnerText == "true";
				UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			}
			puzzle["commingSoon"] = commingSoon;
			int timeLimit = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("timeLimit").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["timeLimit"] = timeLimit;
			int maxZold = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("maxZold").InnerText);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["maxZold"] = maxZold;
			// Difficulty comes from the difficulty attribute on the level element, not from a
			// child element of the puzzle.
			int difficulty = UnityBuiltins.parseInt(puzzleNode.SelectSingleNode("level").Attributes["difficulty"].Value);
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			puzzle["difficulty"] = difficulty;

			// Values 0 to 3 select easy, medium, hard and expert. Any other value keeps the puzzle
			// in PUZZLE_DATA but puts its id in no tier list.
			switch (difficulty) {
				case 0: { 
					ids_easy.Push(puzzleId);
					break;
				}
				case 1: { 
					ids_medium.Push(puzzleId);
					break;
				}
				case 2: { 
					ids_hard.Push(puzzleId);
					break;
				}
				case 3: { 
					ids_expert.Push(puzzleId);
					break;
				}
			}

			Array boxes = new Array();
			XmlNode cubeNode;

			// for each CUBE
			IEnumerator cubeEnumerator = UnityRuntimeServices.GetEnumerator(puzzleNode.SelectNodes("level/cube"));
			UnityRuntimeServices.Update(puzzleEnumerator, (XmlNode)puzzleNode);
			while (cubeEnumerator.MoveNext()) {
				object cubeItem = cubeEnumerator.Current;
				if (!(cubeItem is XmlNode)) {
					cubeItem = RuntimeServices.Coerce(cubeItem, typeof(XmlNode));
				}
				cubeNode = (XmlNode)cubeItem;
				Hashtable box = new Hashtable();
				int posx = UnityBuiltins.parseInt(cubeNode.Attributes["posx"].Value);
				UnityRuntimeServices.Update(cubeEnumerator, (XmlNode)cubeNode);
				box["posx"] = posx;
				int posy = UnityBuiltins.parseInt(cubeNode.Attributes["posy"].Value);
				UnityRuntimeServices.Update(cubeEnumerator, (XmlNode)cubeNode);
				box["posy"] = posy;
				string type = cubeNode.Attributes["type"].Value;
				UnityRuntimeServices.Update(cubeEnumerator, (XmlNode)cubeNode);
				box["type"] = type;
				int size = UnityBuiltins.parseInt(cubeNode.Attributes["size"].Value);
				UnityRuntimeServices.Update(cubeEnumerator, (XmlNode)cubeNode);
				box["size"] = size;
				// The attribute is spelled istarget in the XML but stored under the key isTarget,
				// and it must equal "true" exactly.
				bool isTarget = cubeNode.Attributes["istarget"].Value == "true";
				UnityRuntimeServices.Update(cubeEnumerator, (XmlNode)cubeNode);
				box["isTarget"] = isTarget;
				boxes.Push(box);
			}
			// Converts the growable UnityScript array into a typed Hashtable[] so readers can
			// index cubes directly.
			Hashtable[] levelCubes = (Hashtable[])boxes.ToBuiltin(typeof(Hashtable));
			puzzle["levelCubes"] = levelCubes;
			// A repeated puzzle id overwrites the earlier entry here. However, the id was already
			// pushed to a tier list above, so it appears twice in that list.
			puzzles[puzzleId] = puzzle;
		}

		// Replaces the whole table, so puzzles from an earlier load that are missing from this XML
		// are dropped.
		SlidePuzzleData.PUZZLE_DATA = puzzles;
		string[] ids_easy_arr = (string[])(ids_easy.ToBuiltin(typeof(string)));
		string[] ids_medium_arr = (string[])(ids_medium.ToBuiltin(typeof(string)));
		string[] ids_hard_arr = (string[])(ids_hard.ToBuiltin(typeof(string)));
		string[] ids_expert_arr = (string[])(ids_expert.ToBuiltin(typeof(string)));
		SlidePuzzleData.PUZZLE_IDS_EASY = ids_easy_arr;
		SlidePuzzleData.PUZZLE_IDS_MEDIUM = ids_medium_arr;
		SlidePuzzleData.PUZZLE_IDS_HARD = ids_hard_arr;
		SlidePuzzleData.PUZZLE_IDS_EXPERT = ids_expert_arr;
	}
}
