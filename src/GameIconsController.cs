/*
 * Builds the puzzle menu as a grid two rows high. The regular puzzles are laid out first, then the
 * easy, medium, hard and expert slide puzzles continue in the columns after them. For every entry,
 * the GameIcon fields on the prefab are filled from that puzzle's data table. The prefab is then
 * cloned at a position computed from its column and row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo;
using P31RestKit.MiniJSON;
using UnityEngine;

[Serializable]
public class GameIconsController : MonoBehaviour
{
    /// <summary>
    /// The horizontal pitch is ICON_WIDTH + H_SPACING = 3.72 per column; rows are 4.26 apart.
    /// </summary>
    private float ICON_WIDTH = 3.92f;
    private float ICON_HEIGHT = 4.26f;

    //horizontal spacing between the buttons
    private float H_SPACING = -0.2f;

    //vertical offset increasing upwards
    private float V_OFFSET = 0.1f;

    public GameObject gameIconPrefab;
    public PuzzlesMenuMain mainScript;

    public virtual void Awake()
    {
        buildGameIcons();
    }

    private void buildGameIcons()
    {
        // Only the regular puzzles set this count; the slide list is counted separately and is
        // placed after them.
        int iconsCount = PuzzleData.PUZZLES_IDS.Length;

        List<string> puzzles = new List<String>();
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_EASY);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_MEDIUM);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_HARD);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_EXPERT);
        
        print(puzzles.Count);

        int row = 0;
        int column = 0;

        String puzzleId = String.Empty;
        Hashtable puzzleData = null;

        // This is the prefab's own component. Every field set on it is carried into the next
        // Instantiate copy, so each clone gets that iteration's values.
        GameIcon buttonScript = (GameIcon) gameIconPrefab.GetComponent("GameIcon");

        GameObject newButton = null;

        for (int i = 0; i < iconsCount; i++)
        {
            // row is 1 for even indices (top row) and 0 for odd ones. For example, i = 5 gives
            // column 2 on the bottom row.
            row = Mathf.Abs(i % 2 - 1);
            column = i / 2;
            puzzleId = PuzzleData.PUZZLES_IDS[i];
            puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];


            // All these fields must be set before Instantiate below. A clone only copies the
            // values the prefab holds at that moment.
            buttonScript.scrollerScript =
                (ScrollingScript) this.gameObject.GetComponent(typeof (ScrollingScript));
            buttonScript.mainScript = mainScript;
            // The puzzle's data table must hold price, iconTexture, hiddenTexture, unlockedDefault
            // and commingSoon. The numeric and boolean entries are unboxed here.
            buttonScript.price = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(puzzleData["price"]);
            buttonScript.puzzleId = puzzleId;
            buttonScript.iconTexture = (string) puzzleData["iconTexture"];
            buttonScript.hiddenTexture = (string) puzzleData["hiddenTexture"];
            buttonScript.unlockedDefault =
                Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(puzzleData["unlockedDefault"]);
            buttonScript.commingSoon = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(puzzleData["commingSoon"]);

            // World position is x = column * 3.72 and y = row * 4.26 + 0.1; for i = 5 that gives
            // column 2 on the bottom row, so (7.44, 0.1, 0).
            newButton = (GameObject) Instantiate(gameIconPrefab,
                                                 new Vector3(column*(ICON_WIDTH + H_SPACING), row*ICON_HEIGHT + V_OFFSET,
                                                             0), Quaternion.identity);
            // Assigning the parent keeps the world position computed above, so the grid is not
            // offset by this object's own position.
            newButton.transform.parent = transform;
        }

        // Same steps as the first loop, reading from SlidePuzzleData instead of PuzzleData.
        for (int i = 0; i < puzzles.Count; i++)
        {
            row = Mathf.Abs(i % 2 - 1);
            // Columns continue after the regular puzzles; with 6 of them, slide index 0 goes to
            // column 3 on the top row.
            column = (i + iconsCount) / 2;
            puzzleId = puzzles[i];
            puzzleData = (Hashtable)SlidePuzzleData.PUZZLE_DATA[puzzleId];


            buttonScript.scrollerScript =
                (ScrollingScript)this.gameObject.GetComponent(typeof(ScrollingScript));
            buttonScript.mainScript = mainScript;
            buttonScript.price = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(puzzleData["price"]);
            buttonScript.puzzleId = puzzleId;
            buttonScript.iconTexture = (string)puzzleData["iconTexture"];
            buttonScript.hiddenTexture = (string)puzzleData["hiddenTexture"];
            buttonScript.unlockedDefault =
                Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(puzzleData["unlockedDefault"]);
            buttonScript.commingSoon = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(puzzleData["commingSoon"]);

            newButton = (GameObject)Instantiate(gameIconPrefab,
                                                 new Vector3(column * (ICON_WIDTH + H_SPACING), row * ICON_HEIGHT + V_OFFSET,
                                                             0), Quaternion.identity);
            newButton.transform.parent = transform;
        }

    }
}
