/*
 * On Awake, hides every chimney and then either shows the gears or hides the gears and switches on
 * randomly picked chimneys.
 */
using System;
using System.Collections.Generic;
using MRand = UnityEngine.Random;
using UnityEngine;

[System.Serializable]
public class TopPipeAccessoriesSelector : MonoBehaviour
{
    public List<GameObject> Chimneys;
    public GameObject Gears;
    public int activeChimneys;

    public TopPipeAccessoriesSelector()
    {
    }

    public virtual void Awake()
    {
        // The upper bound is exclusive, so pick is 0 to 3 and gears show with a chance of one in
        // four.
        int pick = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i < Chimneys.Count; i++)
        {
            Chimneys[i].SetActive(false);
        }
        if (pick == 1)
        {
            Gears.SetActive(true);
        }
        else
        {
            Gears.SetActive(false);
            // Picks can repeat, so fewer than activeChimneys distinct chimneys may end up shown.
            // If Chimneys is empty and activeChimneys is positive, Range returns 0 and indexing
            // throws.
            for (int index = 0; index < activeChimneys; ++index)
            {
                int chimneyIndex = UnityEngine.Random.Range(0, Chimneys.Count);
                Chimneys[chimneyIndex].SetActive(true);
            }
        }
    }

    public virtual void Main()
    {
    }
}
