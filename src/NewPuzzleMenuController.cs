/*
 * Only holds a reference to a preview popup object and has no behavior.
 */
using UnityEngine;

[System.Serializable]
public class NewPuzzleMenuController : MonoBehaviour {
	public GameObject previewPopup;

	public virtual void Main () {
	}
}
