/*
 * Serializable enum naming 63 scenes, with explicit values running without gaps from 0 to 62. The
 * order is not grouped by puzzle family: later variants of a family appear after unrelated
 * entries.
 */
using System;

[System.Serializable]
public enum ScenesList
{
    /// <summary>
    /// Each value is written out, so a new name goes at the end with the next number. Renumbering
    /// an existing entry changes what any serialized field holding that number refers to.
    /// </summary>
    THE_FIRST = 0,
    MAIN_MENU = 1,
    PUZZLES_MENU = 2,
    BALL_DROP_01_SCENE = 3,
    BALL_DROP_02_SCENE = 4,
    COLOR_BULBS_SCENE = 5,
    PADLOCK_SCENE = 6,
    SLIDING_01_SCENE = 7,
    LABYRINTH_01_SCENE = 8,
    LABYRINTH_02_SCENE = 9,
    SLIDING_02_SCENE = 10,
    LABYRINTH_03_SCENE = 11,
    OBJECT_LEAP_SCENE = 12,
    TANGRAM_01_SCENE = 13,
    TANGRAM_02_SCENE = 14,
    TANGRAM_03_SCENE = 15,
    TANGRAM_04_SCENE = 16,
    FALLING_FLOOR_01_SCENE = 17,
    HIDDEN_OBJECTS_SCENE = 18,
    FALLING_FLOOR_02_SCENE = 19,
    FALLING_FLOOR_03_SCENE = 20,
    FALLING_FLOOR_04_SCENE = 21,
    FALLING_FLOOR_05_SCENE = 22,
    DRAWING_01_SCENE = 23,
    DRAWING_02_SCENE = 24,
    DRAWING_03_SCENE = 25,
    TOH_01_SCENE = 26,
    TOH_02_SCENE = 27,
    TOH_03_SCENE = 28,
    KLOTSKI_01_SCENE = 29,
    KLOTSKI_02_SCENE = 30,
    KLOTSKI_03_SCENE = 31,
    GEARS_01_SCENE = 32,
    GEARS_02_SCENE = 33,
    GEARS_03_SCENE = 34,
    MATCHING_01_SCENE = 35,
    MATCHING_02_SCENE = 36,
    PIPES_AND_VALVES_SCENE = 37,
    COLOR_FUSES_SCENE = 38,
    /// <summary>
    /// Although it is a menu entry, it sits among the puzzle scenes with value 39.
    /// </summary>
    PUZZLE_MENU_PRELOADER = 39,
    DRAWING_04_SCENE = 40,
    FALLING_FLOOR_06_SCENE = 41,
    LABYRINTH_04_SCENE = 42,
    KLOTSKI_04_SCENE = 43,
    LABYRINTH_05_SCENE = 44,
    MATCHING_03_SCENE = 45,
    HIDDEN_OBJECTS_2_SCENE = 46,
    HIDDEN_OBJECTS_3_SCENE = 47,
    TANGRAM_05_SCENE = 48,
    TANGRAM_06_SCENE = 49,
    TANGRAM_07_SCENE = 50,
    DRAWING_05_SCENE = 51,
    DRAWING_06_SCENE = 52,
    DRAWING_07_SCENE = 53,
    KLOTSKI_05_SCENE = 54,
    KLOTSKI_06_SCENE = 55,
    KLOTSKI_07_SCENE = 56,
    FALLING_FLOOR_07_SCENE = 57,
    FALLING_FLOOR_08_SCENE = 58,
    FALLING_FLOOR_09_SCENE = 59,
    HIDDEN_OBJECTS_4_SCENE = 60,
    /// <summary>
    /// These two are distinct from MAIN_MENU (1) and PUZZLES_MENU (2) and have their own values.
    /// </summary>
    NEW_MAIN_MENU = 61,
    NEW_PUZZLES_MENU = 62,
}
