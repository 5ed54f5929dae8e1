/*
 * Marks a bolt object with a single inspector flag and no behaviour of its own.
 */
using UnityEngine;


[System.Serializable]
public class BallDropBoltScript : MonoBehaviour
{
	public bool collideWithStopper;
}
