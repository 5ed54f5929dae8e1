/*
 * Builds the puzzle menu. It gathers regular puzzle ids and slide puzzle ids, then orders them so
 * coming-soon entries move toward the end and the rest are ordered by ascending price. Finally it
 * creates one menu piece per id under the scroller. Each id's data table is looked up in
 * PuzzleData first and in SlidePuzzleData when missing there. Price, icon and default-unlock
 * values are copied onto the piece's NewGameIcon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class PuzzleMenuControllerJS : MonoBehaviour {
	private int LEVELS_FROM_EACH_SLIDE_ME_OUT_ARRAY = 25;
	public RectTransform scrollerContent;
	public List<GameObject> menuSegmentsHigh;
	public List<GameObject> menuSegmentsLow;
	private Hashtable puzzleData;
	private List<string> puzzleIDs;

	public virtual void Start () {
		puzzleIDs = new System.Collections.Generic.List<string>();
		puzzleIDs.InsertRange(puzzleIDs.Count, PuzzleData.PUZZLES_IDS);
		insertSlideMeOutLevels();
		sortPuzzleIDs();
		for(int i = 0; i < puzzleIDs.Count; i++) {
			List<GameObject> menuSegment = new List<GameObject>();

			// Even positions take a random prefab from the low segments and odd ones from the high
			// segments, so pieces alternate.
			if(i % 2 == 0) {
				menuSegment = menuSegmentsLow;
			} else {
				menuSegment = menuSegmentsHigh;
			}
			puzzleData = (PuzzleData.PUZZLE_DATA[puzzleIDs[i]] as Hashtable);
			if(puzzleData == null) {
				puzzleData = (SlidePuzzleData.PUZZLE_DATA[puzzleIDs[i]] as Hashtable);
			}
			int ran = Random.Range(0, menuSegment.Count);
			GameObject piece = (GameObject)Instantiate(menuSegment[ran]);
			piece.transform.SetParent(scrollerContent.transform, false);
			NewGameIcon newGameIconScript = piece.transform.GetChild(0).gameObject.GetComponent<NewGameIcon>();
			newGameIconScript.puzzleId=puzzleIDs[i];
			newGameIconScript.price=(int)puzzleData["price"];
			newGameIconScript.iconTexture=(string)puzzleData["iconTexture"];
			newGameIconScript.unlockedDefault=(bool)puzzleData["unlockedDefault"];
		}
	}

	/// <summary>
	/// Takes the first 25 ids from each of the four difficulty arrays, interleaved as easy, medium,
	/// hard, expert per index, adding 100 ids; each array needs at least 25 entries.
	/// </summary>
	private void insertSlideMeOutLevels () {
		for(int i = 0; i < LEVELS_FROM_EACH_SLIDE_ME_OUT_ARRAY; i++) {
			puzzleIDs.Add(SlidePuzzleData.PUZZLE_IDS_EASY[i]);
			puzzleIDs.Add(SlidePuzzleData.PUZZLE_IDS_MEDIUM[i]);
			puzzleIDs.Add(SlidePuzzleData.PUZZLE_IDS_HARD[i]);
			puzzleIDs.Add(SlidePuzzleData.PUZZLE_IDS_EXPERT[i]);
		}
	}

	/// <summary>
	/// A bubble-style pass repeated Count-1 times. A coming-soon id is removed and appended at the
	/// end. Otherwise neighbors are swapped by price, for example prices 30 then 10 swap to 10 then
	/// 30. Remove drops the first matching string.
	/// </summary>
	public virtual void sortPuzzleIDs () {
		string tempString = "";
		Hashtable hash1;
		Hashtable hash2;
		for(int i = 1; i < puzzleIDs.Count; i++) {
			for(int x = 0; x < puzzleIDs.Count-1; x++) {
				hash1 = (PuzzleData.PUZZLE_DATA[puzzleIDs[x]] as Hashtable);
				if(hash1 == null){
					hash1 = (SlidePuzzleData.PUZZLE_DATA[puzzleIDs[x]] as Hashtable);
				}
				hash2 = (PuzzleData.PUZZLE_DATA[puzzleIDs[x+1]] as Hashtable);
				if(hash2 == null){
					hash2 = (SlidePuzzleData.PUZZLE_DATA[puzzleIDs[x+1]] as Hashtable);
				}
				bool firstComingSoon = (bool)hash1["commingSoon"];
				bool secondComingSoon = (bool)hash2["commingSoon"];
				if(firstComingSoon || secondComingSoon) {
					if(firstComingSoon) {
						tempString = puzzleIDs[x];
						puzzleIDs.Remove(puzzleIDs[x]);
						puzzleIDs.Add(tempString);
					}
					if(secondComingSoon) {
						// After a removal at x, the second id has moved down to x.
						tempString = puzzleIDs[firstComingSoon ? x : x+1];
						puzzleIDs.Remove(tempString);
						puzzleIDs.Add(tempString);
					}
				} else {
					int firstPrice = (int)hash1["price"];
					int secondPrice = (int)hash2["price"];
					if(firstPrice > secondPrice) {
						tempString = puzzleIDs[x];
						puzzleIDs[x] = puzzleIDs[x+1];
						puzzleIDs[x+1] = tempString;
					}
				}
			}
		}
	}

	public virtual void Main () {
	}
}
