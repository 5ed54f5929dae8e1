/*
 * Hides every gear, then switches on activeGears randomly picked ones. Picks can repeat, so fewer
 * may show; for example, three picks of 2, 2 and 0 show two gears.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class BottomPipeAccessoriesSelector : MonoBehaviour
{
	
	public List<GameObject> Gears;
	public int activeGears;
	
	public virtual void Awake ()
	{
		int randomIndex = UnityEngine.Random.Range(0, 2);
		
		
		for ( int i = 0; i < Gears.Count; i++ )
		{
			Gears[i].SetActive(false);
		}
		
		
		for ( int i = 0; i < activeGears; i++ )
		{
			randomIndex = UnityEngine.Random.Range(0, Gears.Count);
			Gears[randomIndex].SetActive(true);
		}
	}
}
