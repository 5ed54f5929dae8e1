/*
 * Starts loading the scene given by Scenes.THE_FIRST asynchronously as soon as this component
 * starts.
 */
using System;
using MRand = UnityEngine.Random;
using UnityEngine;

[System.Serializable]
public class ZeroScript : MonoBehaviour
{
    public ZeroScript()
    {
    }

    public virtual void Start()
    {
        Application.LoadLevelAsync(Scenes.THE_FIRST);
    }

    public virtual void Main()
    {
    }
}
