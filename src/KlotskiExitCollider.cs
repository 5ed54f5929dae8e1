/*
 * Starts the main script's onEndPuzzle coroutine when the latch object enters this trigger; other
 * colliders are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class KlotskiExitCollider : MonoBehaviour
{
	public GameObject latch;

	public KlotskiMainScript mainScript;

	public KlotskiExitCollider()
	{
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == latch)
		{
			StartCoroutine(mainScript.onEndPuzzle());
		}
	}

	public virtual void Main()
	{
	}
}
