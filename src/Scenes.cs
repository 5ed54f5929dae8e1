/*
 * Holds the game's scene names as public static strings and offers two ways to look them up.
 * PUZZLE_SCENES maps PuzzleData keys to the puzzle scene names, and getScene turns a ScenesList
 * value into a name through a switch. Both read the same fields, but the table takes their values
 * once, when the class is first initialized, while getScene reads them on every call. Menu and
 * boot names are reached only through getScene, and the two NEW_ names only by reading the fields
 * directly. Either lookup can give null, which callers must handle.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Every member below is static, so callers use this class without any instance of the component,
/// and static fields are not serialized by this attribute.
/// </summary>
[System.Serializable]
public class Scenes : MonoBehaviour {
	/// <summary>
	/// These fields are neither const nor readonly, so any code can reassign them at run time. Each
	/// value is stored and returned exactly as written, with no check or normalisation.
	/// </summary>
	public static string THE_FIRST = "TheFirst";
	public static string MAIN_MENU = "MainMenuScene";
	/// <summary>
	/// NEW_MAIN_MENU and NEW_PUZZLES_MENU are read by neither getScene nor PUZZLE_SCENES; they are
	/// reachable only through the fields themselves.
	/// </summary>
	public static string NEW_MAIN_MENU = "NewMainMenu";
	
	public static string PUZZLES_MENU = "PuzzlesMenu";
	public static string NEW_PUZZLES_MENU = "UITest";
	
	//Ball drop
	public static string BALL_DROP_01_SCENE = "BalldropMainScene-01";
	public static string BALL_DROP_02_SCENE = "BalldropMainScene-02";
	
	//Bulbs
	public static string COLOR_BULBS_SCENE = "ColorBulbsMainScene";
	
	//Padlock
	public static string PADLOCK_SCENE = "PadlockMainScene";
	
	//Sliding puzzle
	public static string SLIDING_01_SCENE = "SlidingPuzzleMainScene-01";
	
	//Labyrinth
	public static string LABYRINTH_01_SCENE = "LabirinthScene-01";
	public static string LABYRINTH_02_SCENE = "LabirinthScene-02";
	
	/// <summary>
	/// SLIDING_02 sits among the labyrinth names here and in PUZZLE_SCENES. The order of these
	/// fields changes nothing, except that all of them must stay above PUZZLE_SCENES.
	/// </summary>
	public static string SLIDING_02_SCENE = "SlidingPuzzleMainScene-02";
	
	public static string LABYRINTH_03_SCENE = "LabyrinthScene-03";
	public static string LABYRINTH_04_SCENE = "LabyrinthScene-04";
	public static string LABYRINTH_05_SCENE = "LabyrinthScene-05";
	
	public static string OBJECT_LEAP_SCENE = "ObjectLeapMainScene"; 
	
	//Tangram 
	public static string TANGRAM_01_SCENE = "TangramMainScene-01";
	public static string TANGRAM_02_SCENE = "TangramMainScene-02";
	public static string TANGRAM_03_SCENE = "TangramMainScene-03";
	public static string TANGRAM_04_SCENE = "TangramMainScene-04";
	public static string TANGRAM_05_SCENE = "TangramMainScene-05";
	public static string TANGRAM_06_SCENE = "TangramMainScene-06";
	public static string TANGRAM_07_SCENE = "TangramMainScene-07";
	
	/// <summary>
	/// Every puzzle name, including each FALLING_FLOOR field from 01 to 09, appears both in
	/// PUZZLE_SCENES and in getScene. A new puzzle scene added here needs an entry in each, plus
	/// matching PuzzleData and ScenesList members. Without them, the table lookup and getScene
	/// return null for it.
	/// </summary>
	public static string FALLING_FLOOR_01_SCENE = "FallingFloor-01";
	
	public static string HIDDEN_OBJECTS_SCENE = "HiddenObjectMainScene";
	public static string HIDDEN_OBJECTS_2_SCENE = "HiddenObjectMainScene-02";
	public static string HIDDEN_OBJECTS_3_SCENE = "HiddenObjectMainScene-03";
	public static string HIDDEN_OBJECTS_4_SCENE = "HiddenObjectMainScene-04";
	
	public static string FALLING_FLOOR_02_SCENE = "FallingFloor-02";
	public static string FALLING_FLOOR_03_SCENE = "FallingFloor-03";
	public static string FALLING_FLOOR_04_SCENE = "FallingFloor-04";
	public static string FALLING_FLOOR_05_SCENE = "FallingFloor-05";
	public static string FALLING_FLOOR_06_SCENE = "FallingFloor-06";
	public static string FALLING_FLOOR_07_SCENE = "FallingFloor-07";
	public static string FALLING_FLOOR_08_SCENE = "FallingFloor-08";
	public static string FALLING_FLOOR_09_SCENE = "FallingFloor-09";
	
	//Drawing
	public static string DRAWING_01_SCENE = "Drawing-01";
	public static string DRAWING_02_SCENE = "Drawing-02";
	public static string DRAWING_03_SCENE = "Drawing-03";
	public static string DRAWING_04_SCENE = "Drawing-04";
	public static string DRAWING_05_SCENE = "Drawing-05";
	public static string DRAWING_06_SCENE = "Drawing-06";
	public static string DRAWING_07_SCENE = "Drawing-07";
	
	//ToH
	public static string TOH_01_SCENE = "TowersOfHanoi-01";
	/// <summary>
	/// The table keys these scenes by PuzzleData.TOWERS_OF_HANOI_ members, while getScene switches
	/// on ScenesList.TOH_ members, so the two key sets use different names for the same three
	/// strings.
	/// </summary>
	public static string TOH_02_SCENE = "TowersOfHanoi-02";
	public static string TOH_03_SCENE = "TowersOfHanoi-03";
	
	//Klotski
	public static string KLOTSKI_01_SCENE = "KlotskiMainScene-01";
	public static string KLOTSKI_02_SCENE = "KlotskiMainScene-02";
	public static string KLOTSKI_03_SCENE = "KlotskiMainScene-03";
	public static string KLOTSKI_04_SCENE = "KlotskiMainScene-04";
	public static string KLOTSKI_05_SCENE = "KlotskiMainScene-05";
	public static string KLOTSKI_06_SCENE = "KlotskiMainScene-06";
	public static string KLOTSKI_07_SCENE = "KlotskiMainScene-07";
	
	//Gears
	public static string GEARS_01_SCENE = "Gears-01";
	public static string GEARS_02_SCENE = "Gears-02";
	public static string GEARS_03_SCENE = "Gears-03";
	
	//Matching
	public static string MATCHING_01_SCENE = "Matching-01";
	public static string MATCHING_02_SCENE = "Matching-02";
	public static string MATCHING_03_SCENE = "Matching-03";
	
	public static string PIPES_AND_VALVES_SCENE = "PipesAndValves";
	
	public static string COLOR_FUSES_SCENE = "ColorFusesMainScene";
	
	/// <summary>
	/// Like THE_FIRST, MAIN_MENU and PUZZLES_MENU, this name has no entry in PUZZLE_SCENES and is
	/// reached only through getScene.
	/// </summary>
	public static string PUZZLE_MENU_PRELOADER = "PuzzleMenuPreloader";
	
	
	/// <summary>
	/// Static initializers run in textual order, so this table must stay below every field it
	/// reads; placed above them, it would be built with null values. The collection initializer
	/// calls Hashtable.Add for each pair, and Add throws on a repeated key, so two PuzzleData keys
	/// with equal values would make the class fail to initialize. Looking up a key that is not
	/// listed returns null. Values come back as object and need a cast to string, and enumeration
	/// does not follow the order written here.
	/// </summary>
	public static Hashtable PUZZLE_SCENES = new Hashtable {
		{ PuzzleData.BALL_DROP_01,		BALL_DROP_01_SCENE },
		{ PuzzleData.BALL_DROP_02,		BALL_DROP_02_SCENE },
		
		{ PuzzleData.COLOR_BULBS,		COLOR_BULBS_SCENE },
		
		{ PuzzleData.PADLOCK,			PADLOCK_SCENE },
		
		{ PuzzleData.SLIDING_01,		SLIDING_01_SCENE },
		
		{ PuzzleData.LABYRINTH_01,		LABYRINTH_01_SCENE },
		{ PuzzleData.LABYRINTH_02,		LABYRINTH_02_SCENE },
		
		{ PuzzleData.SLIDING_02,		SLIDING_02_SCENE },
		
		{ PuzzleData.LABYRINTH_03,		LABYRINTH_03_SCENE },
		{ PuzzleData.LABYRINTH_04,		LABYRINTH_04_SCENE },
		{ PuzzleData.LABYRINTH_05,		LABYRINTH_05_SCENE },
		
		{ PuzzleData.OBJECT_LEAP,		OBJECT_LEAP_SCENE }, 
		
		{ PuzzleData.TANGRAM_01,		TANGRAM_01_SCENE },
		{ PuzzleData.TANGRAM_02,		TANGRAM_02_SCENE },
		{ PuzzleData.TANGRAM_03,		TANGRAM_03_SCENE },
		{ PuzzleData.TANGRAM_04,		TANGRAM_04_SCENE },
		
		{ PuzzleData.FALLING_FLOOR_01,	FALLING_FLOOR_01_SCENE },
		
		{ PuzzleData.HIDDEN_OBJECTS,	HIDDEN_OBJECTS_SCENE },
		{ PuzzleData.HIDDEN_OBJECTS_2,	HIDDEN_OBJECTS_2_SCENE },
		{ PuzzleData.FALLING_FLOOR_02,	FALLING_FLOOR_02_SCENE },
		{ PuzzleData.FALLING_FLOOR_03,	FALLING_FLOOR_03_SCENE },
		{ PuzzleData.FALLING_FLOOR_04,	FALLING_FLOOR_04_SCENE },
		{ PuzzleData.FALLING_FLOOR_05,	FALLING_FLOOR_05_SCENE },
		{ PuzzleData.FALLING_FLOOR_06,	FALLING_FLOOR_06_SCENE },
		
		{ PuzzleData.DRAWING_01,		DRAWING_01_SCENE },
		{ PuzzleData.DRAWING_02,		DRAWING_02_SCENE },
		{ PuzzleData.DRAWING_03,		DRAWING_03_SCENE },
		{ PuzzleData.DRAWING_04,		DRAWING_04_SCENE },
		
		{ PuzzleData.TOWERS_OF_HANOI_01, TOH_01_SCENE },
		{ PuzzleData.TOWERS_OF_HANOI_02, TOH_02_SCENE },
		{ PuzzleData.TOWERS_OF_HANOI_03, TOH_03_SCENE },
		
		{ PuzzleData.KLOTSKI_01,		KLOTSKI_01_SCENE },
		{ PuzzleData.KLOTSKI_02,		KLOTSKI_02_SCENE },
		{ PuzzleData.KLOTSKI_03,		KLOTSKI_03_SCENE },
		{ PuzzleData.KLOTSKI_04,		KLOTSKI_04_SCENE },
		
		{ PuzzleData.GEARS_01,			GEARS_01_SCENE },
		{ PuzzleData.GEARS_02,			GEARS_02_SCENE },
		{ PuzzleData.GEARS_03,			GEARS_03_SCENE },
		
		{ PuzzleData.MATCHING_01,		MATCHING_01_SCENE },
		{ PuzzleData.MATCHING_02,		MATCHING_02_SCENE },
		{ PuzzleData.MATCHING_03,		MATCHING_03_SCENE },
		
		{ PuzzleData.COLOR_FUSES,		COLOR_FUSES_SCENE },
		
		{ PuzzleData.PIPES_AND_VALVES, PIPES_AND_VALVES_SCENE },
		
		{ PuzzleData.HIDDEN_OBJECTS_3,	HIDDEN_OBJECTS_3_SCENE },
		
		{ PuzzleData.TANGRAM_05,		TANGRAM_05_SCENE },
		{ PuzzleData.TANGRAM_06,		TANGRAM_06_SCENE },
		{ PuzzleData.TANGRAM_07,		TANGRAM_07_SCENE },
		
		{ PuzzleData.DRAWING_05,		DRAWING_05_SCENE },
		{ PuzzleData.DRAWING_06,		DRAWING_06_SCENE },
		{ PuzzleData.DRAWING_07,		DRAWING_07_SCENE },
		
		{ PuzzleData.KLOTSKI_05,		KLOTSKI_05_SCENE },
		{ PuzzleData.KLOTSKI_06,		KLOTSKI_06_SCENE },
		{ PuzzleData.KLOTSKI_07,		KLOTSKI_07_SCENE },
		
		{ PuzzleData.FALLING_FLOOR_07,	FALLING_FLOOR_07_SCENE },
		{ PuzzleData.FALLING_FLOOR_08,	FALLING_FLOOR_08_SCENE },
		{ PuzzleData.FALLING_FLOOR_09,	FALLING_FLOOR_09_SCENE },
		
		{ PuzzleData.HIDDEN_OBJECTS_4,	HIDDEN_OBJECTS_4_SCENE }
		
	};
	
	/// <summary>
	/// Maps a ScenesList value to a scene name with one case per handled value. It reads the field
	/// at call time, so a reassigned field is seen here but not in PUZZLE_SCENES. For example,
	/// ScenesList.GEARS_02_SCENE yields "Gears-02".
	/// </summary>
	public static string getScene(ScenesList type){
		// Starts as null and stays null for any ScenesList value without a case below. The switch
		// has no default branch, so callers get null rather than an exception.
		string scene = null;
		// C# rejects two case labels with the same constant, so every ScenesList member used below
		// must have a distinct underlying value for this to compile.
		switch(type){
			case (ScenesList.THE_FIRST) :
				scene = THE_FIRST;
				break;
			case (ScenesList.MAIN_MENU) :
				scene = MAIN_MENU;
				break;
				
			case (ScenesList.PUZZLES_MENU) :
				scene = PUZZLES_MENU;
				break;
			
			case (ScenesList.BALL_DROP_01_SCENE) :
				scene = BALL_DROP_01_SCENE;
				break;
			case (ScenesList.BALL_DROP_02_SCENE) :
				scene = BALL_DROP_02_SCENE;
				break;
			case (ScenesList.COLOR_BULBS_SCENE) :
				scene = COLOR_BULBS_SCENE;
				break;
			case (ScenesList.PADLOCK_SCENE) :
				scene = PADLOCK_SCENE;
				break;
			case (ScenesList.SLIDING_01_SCENE) :
				scene = SLIDING_01_SCENE;
				break;
			case (ScenesList.LABYRINTH_01_SCENE) :
				scene = LABYRINTH_01_SCENE;
				break;
			case (ScenesList.LABYRINTH_02_SCENE) :
				scene = LABYRINTH_02_SCENE;
				break;
			case (ScenesList.SLIDING_02_SCENE) :
				scene = SLIDING_02_SCENE;
				break;
			case (ScenesList.LABYRINTH_03_SCENE) :
				scene = LABYRINTH_03_SCENE;
				break;
			case (ScenesList.LABYRINTH_04_SCENE) :
				scene = LABYRINTH_04_SCENE;
				break;
			case (ScenesList.LABYRINTH_05_SCENE) :
				scene = LABYRINTH_05_SCENE;
				break;
			case (ScenesList.OBJECT_LEAP_SCENE) :
				scene = OBJECT_LEAP_SCENE;
				break;
			
			
			case (ScenesList.TANGRAM_01_SCENE) :
				scene = TANGRAM_01_SCENE;
				break;

			case (ScenesList.TANGRAM_02_SCENE) :
			
				scene = TANGRAM_02_SCENE;
				break;
			case (ScenesList.TANGRAM_03_SCENE) :
				scene = TANGRAM_03_SCENE;
				break;
			case (ScenesList.TANGRAM_04_SCENE) :
				scene = TANGRAM_04_SCENE;
				break;
			case (ScenesList.TANGRAM_05_SCENE) :
				scene = TANGRAM_05_SCENE;
				break;
			case (ScenesList.TANGRAM_06_SCENE) :
				scene = TANGRAM_06_SCENE;
				break;
			case (ScenesList.TANGRAM_07_SCENE) :
				scene = TANGRAM_07_SCENE;
				break;
			
			case (ScenesList.FALLING_FLOOR_01_SCENE) :
				scene = FALLING_FLOOR_01_SCENE;
				break;
				
			
			// Case order in a switch has no effect on the result, so these hidden-object cases can
			// be grouped here although they are spread out in PUZZLE_SCENES.
			case (ScenesList.HIDDEN_OBJECTS_SCENE) :
				scene = HIDDEN_OBJECTS_SCENE;
				break;	
			
			case (ScenesList.HIDDEN_OBJECTS_2_SCENE) :
				scene = HIDDEN_OBJECTS_2_SCENE;
				break;	
				
			case (ScenesList.HIDDEN_OBJECTS_3_SCENE) :
				scene = HIDDEN_OBJECTS_3_SCENE;
				break;
				
			case (ScenesList.HIDDEN_OBJECTS_4_SCENE) :
				scene = HIDDEN_OBJECTS_4_SCENE;
				break;
				
			
				
			case (ScenesList.FALLING_FLOOR_02_SCENE) :
				scene = FALLING_FLOOR_02_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_03_SCENE) :
				scene = FALLING_FLOOR_03_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_04_SCENE) :
				scene = FALLING_FLOOR_04_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_05_SCENE) :
				scene = FALLING_FLOOR_05_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_06_SCENE) :
				scene = FALLING_FLOOR_06_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_07_SCENE) :
				scene = FALLING_FLOOR_07_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_08_SCENE) :
				scene = FALLING_FLOOR_08_SCENE;
				break;
			case (ScenesList.FALLING_FLOOR_09_SCENE) :
				scene = FALLING_FLOOR_09_SCENE;
				break;
			
			case (ScenesList.DRAWING_01_SCENE) :
				scene = DRAWING_01_SCENE;
				break;
				
			case (ScenesList.DRAWING_02_SCENE) :
				scene = DRAWING_02_SCENE;
				break;
				
			case (ScenesList.DRAWING_03_SCENE) :
				scene = DRAWING_03_SCENE;
				break;
			
			case (ScenesList.DRAWING_04_SCENE) :
				scene = DRAWING_04_SCENE;
				break;
			
			case (ScenesList.DRAWING_05_SCENE) :
				scene = DRAWING_05_SCENE;
				break;
				
			case (ScenesList.DRAWING_06_SCENE) :
				scene = DRAWING_06_SCENE;
				break;
				
			case (ScenesList.DRAWING_07_SCENE) :
				scene = DRAWING_07_SCENE;
				break;
			
			case (ScenesList.TOH_01_SCENE) :
				scene = TOH_01_SCENE;
				break;	
			
			case (ScenesList.TOH_02_SCENE) :
				scene = TOH_02_SCENE;
				break;	
			
			case (ScenesList.TOH_03_SCENE) :
				scene = TOH_03_SCENE;
				break;	
			
			case (ScenesList.KLOTSKI_01_SCENE) :
				scene = KLOTSKI_01_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_02_SCENE) :
				scene = KLOTSKI_02_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_03_SCENE) :
				scene = KLOTSKI_03_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_04_SCENE) :
				scene = KLOTSKI_04_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_05_SCENE) :
				scene = KLOTSKI_05_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_06_SCENE) :
				scene = KLOTSKI_06_SCENE;
				break;
				
			case (ScenesList.KLOTSKI_07_SCENE) :
				scene = KLOTSKI_07_SCENE;
				break;
				
			case (ScenesList.GEARS_01_SCENE) :
				scene = GEARS_01_SCENE;
				break;
			
			case (ScenesList.GEARS_02_SCENE) :
				scene = GEARS_02_SCENE;
				break;
			
			case (ScenesList.GEARS_03_SCENE) :
				scene = GEARS_03_SCENE;
				break;
			
			case (ScenesList.MATCHING_01_SCENE) :
				scene = MATCHING_01_SCENE;
				break;

			case (ScenesList.MATCHING_02_SCENE) :
				scene = MATCHING_02_SCENE;
				break;			
			
			case (ScenesList.MATCHING_03_SCENE) :
				scene = MATCHING_03_SCENE;
				break;
			
			case (ScenesList.PIPES_AND_VALVES_SCENE) :
				scene = PIPES_AND_VALVES_SCENE;
				break;
			
			case (ScenesList.COLOR_FUSES_SCENE) :
				scene = COLOR_FUSES_SCENE;
				break;
			
			case (ScenesList.PUZZLE_MENU_PRELOADER) :
				scene = PUZZLE_MENU_PRELOADER;
				break;

		} 
		// Returns the field's string or null. Nothing here loads a scene or checks that a scene
		// with this name exists.
		return scene;
	}
}
