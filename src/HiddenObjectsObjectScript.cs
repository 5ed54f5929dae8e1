/*
 * Holds the thumbnail texture for one hidden item and caches its own GameObject on Awake.
 */
using System;
using UnityEngine;

[Serializable]
public class HiddenObjectsObjectScript : MonoBehaviour
{
	public Texture objectThumb;

	public GameObject @object;

	public virtual void Awake()
	{
		@object = transform.gameObject;
	}

	public virtual void Main()
	{
	}
}
