/*
 * Shows up to three medal objects for a puzzle, based on the stored result code for that puzzle.
 */
using UnityEngine;

[System.Serializable]
public class NewStarsIcons : MonoBehaviour {
	public string puzzleId;
	public GameObject Bronze;
	public GameObject Silver;
	public GameObject Gold;

	public virtual void Initialize (string pId) {
		puzzleId = pId;
		// All three medals are hidden first; 111 shows all three, 110 silver and bronze, 100
		// bronze only, and any other code leaves all hidden.
		int result = Configuration.resultForPuzzle(puzzleId);
		Gold.SetActive(false);
		Silver.SetActive(false);
		Bronze.SetActive(false);

		switch(result) {
			case 111:
				Gold.SetActive(true);
				Silver.SetActive(true);
				Bronze.SetActive(true);
			break;
			case 110:
				Silver.SetActive(true);
				Bronze.SetActive(true);
			break;
			case 100:
				Bronze.SetActive(true);
			break;
		}
	}

	public virtual void Main () {
	}
}
