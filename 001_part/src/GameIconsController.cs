using System;
using System.Collections;
using System.Collections.Generic;
using Boo;
using P31RestKit.MiniJSON;
using UnityEngine;

[Serializable]
public class GameIconsController : MonoBehaviour
{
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

    /// <summary>
    /// Lays the tiles out in two rows, filling column by column. Classic puzzles come first, then
    /// slide puzzles in easy, medium, hard and expert order.
    /// </summary>
    private void buildGameIcons()
    {
        int iconsCount = PuzzleData.PUZZLES_IDS.Length;

        List<string> puzzles = new List<String>();
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_EASY);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_MEDIUM);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_HARD);
        puzzles.AddRange(SlidePuzzleData.PUZZLE_IDS_EXPERT);
        
        print(puzzles.Count);

        int j = 0;
        int i0 = 0;

        String puzzleId1 = String.Empty;
        Hashtable inData1 = null;

        GameIcon buttonScript = (GameIcon) gameIconPrefab.GetComponent("GameIcon");

        GameObject newButton = null;

        for (int i = 0; i < iconsCount; i++)
        {
            // j is 1 for even indices (top row) and 0 for odd ones. For example, i = 5 gives
            // column 2 on the bottom row.
            j = Mathf.Abs(i % 2 - 1);
            i0 = i / 2;
            puzzleId1 = (String) PuzzleData.PUZZLES_IDS[i];
            inData1 = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId1];


            // The fields are written to the prefab's own component before each Instantiate, so
            // every copy starts with that puzzle's values. The prefab asset keeps the last
            // puzzle's values afterwards.
            buttonScript.scrollerScript =
                (ScrollingScript) this.gameObject.GetComponent(typeof (ScrollingScript));
            buttonScript.mainScript = mainScript;
            buttonScript.price = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(inData1["price"]);
            buttonScript.puzzleId = puzzleId1;
            buttonScript.iconTexture = (string) inData1["iconTexture"];
            buttonScript.hiddenTexture = (string) inData1["hiddenTexture"];
            buttonScript.unlockedDefault =
                Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(inData1["unlockedDefault"]);
            buttonScript.commingSoon = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(inData1["commingSoon"]);

            newButton = (GameObject) Instantiate(gameIconPrefab,
                                                 new Vector3(i0*(ICON_WIDTH + H_SPACING), j*ICON_HEIGHT + V_OFFSET,
                                                             0), Quaternion.identity);
            newButton.transform.parent = transform;
        }

        for (int i = 0; i < puzzles.Count; i++)
        {
            // The index continues after the classic puzzles so the rows stay interleaved. With 7
            // classic puzzles, slide index 0 becomes column (0 + 7) / 2 = 3, while its row still
            // comes from i alone.
            j = Mathf.Abs(i % 2 - 1);
            i0 = (i + iconsCount) / 2;
            puzzleId1 = (String)puzzles[i];
            inData1 = (Hashtable)SlidePuzzleData.PUZZLE_DATA[puzzleId1];


            buttonScript.scrollerScript =
                (ScrollingScript)this.gameObject.GetComponent(typeof(ScrollingScript));
            buttonScript.mainScript = mainScript;
            buttonScript.price = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(inData1["price"]);
            buttonScript.puzzleId = puzzleId1;
            buttonScript.iconTexture = (string)inData1["iconTexture"];
            buttonScript.hiddenTexture = (string)inData1["hiddenTexture"];
            buttonScript.unlockedDefault =
                Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(inData1["unlockedDefault"]);
            buttonScript.commingSoon = Boo.Lang.Runtime.RuntimeServices.UnboxBoolean(inData1["commingSoon"]);

            newButton = (GameObject)Instantiate(gameIconPrefab,
                                                 new Vector3(i0 * (ICON_WIDTH + H_SPACING), j * ICON_HEIGHT + V_OFFSET,
                                                             0), Quaternion.identity);
            newButton.transform.parent = transform;
        }

    }
}
