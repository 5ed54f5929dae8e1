/*
 * Bootstraps each launch: updates stored counters, then loads puzzle XML, sliding-puzzle XML and
 * localisation XML and asks for server time, one after another, before opening the main menu
 * scene. PuzzleData, SlidePuzzleData, Localizer and ServerTime must all be on this same
 * GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MRand = UnityEngine.Random;
using UnityEngine;

[System.Serializable]
public class TheFirst : MonoBehaviour
{
    public TheFirst()
    {
    }

    public virtual void Awake()
    {
        // Keeps this object and its data components alive across later scene loads.
        UnityEngine.Object.DontDestroyOnLoad(gameObject);
        Configuration.appLaunchCounter(Configuration.appLaunchCounter() + 1);
        Configuration.isGetMoreNotificationVisible(true);
        Configuration.puzzlesPassed(0);
        StartCoroutine_Auto(loadAndContinue());
    }

    public virtual IEnumerator loadAndContinue()
    {
        PuzzleData puzzleData = (PuzzleData) GetComponent(typeof(PuzzleData));
        // Each yield waits for the previous load to finish before the next one starts.
        yield return StartCoroutine_Auto(puzzleData.loadPuzzleDataXML());
        SlidePuzzleData slidePuzzleData = (SlidePuzzleData) GetComponent(typeof(SlidePuzzleData));
        yield return StartCoroutine_Auto(slidePuzzleData.loadPuzzleDataXML());
        Localizer localizer = (Localizer) GetComponent(typeof(Localizer));
        yield return StartCoroutine_Auto(localizer.loadLocalisationXML());
        ServerTime serverTime = (ServerTime) GetComponent(typeof(ServerTime));
        yield return StartCoroutine_Auto(serverTime.askForTime());
        Application.LoadLevel(Scenes.NEW_MAIN_MENU);
    }

    public virtual void OnApplicationQuit()
    {
        // Adds this session's seconds since startup to the stored running total.
        Configuration.timePurchase(Configuration.timePurchase() + Time.realtimeSinceStartup);
    }

    public virtual void Main()
    {
    }
}
