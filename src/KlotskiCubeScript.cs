/*
 * Reports any physics collision of this block to the Klotski main script by setting its collided
 * flag.
 */
using System;
using UnityEngine;

[Serializable]
public class KlotskiCubeScript : MonoBehaviour
{
	public Vector3 prevPosition = Vector3.zero;

	public KlotskiMainScript mainScript;

	public virtual void OnCollisionEnter(Collision col)
	{
		mainScript.collided = true;
	}

	public virtual void Main()
	{
	}
}
