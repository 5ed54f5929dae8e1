/*
 * Holds delays of 10 and 10.7 and a private scale.
 */
using UnityEngine;

[System.Serializable]
public class MenuEffect : MonoBehaviour {
	
	public float delay = 10;
	public float maxDelay = 10.7f;
	
	private Vector3 initialScale;
}
