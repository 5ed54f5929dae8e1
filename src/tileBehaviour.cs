/*
 * Stores a puzzle tile's solved cell number, counted from 1.
 */
using UnityEngine;

[System.Serializable]
public class tileBehaviour : MonoBehaviour {
	
	public int originalPossition;

}
