/*
 * Lights the star icons for a puzzle from its saved result code.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StarsIcons : MonoBehaviour {
	
	public string puzzleId;
	public GameObject[] stars;
	Hashtable puzzleData;

	public void Start () {
		puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];

		int result = Configuration.resultForPuzzle(puzzleId);

		// 100 lights the first star, 110 all but the last, 111 all of them; any other code changes
		// nothing. With three stars, 110 shows two.
		switch (result){
			case 100:
			stars[0].renderer.enabled = true;
			break;

		case 110:
			for (int i = 0; i < stars.Length - 1; i++){
				stars[i].renderer.enabled = true;
				
			}
			break;

		case 111:
			for (int i = 0; i < stars.Length; i++){
				stars[i].renderer.enabled = true;
				
			}
			break;

		}


	}
	
}
