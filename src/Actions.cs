/*
 * Names three shared string keys for game events: one puzzle passed, two puzzles passed, and
 * fbLoggedIn.
 */
using Boo.Lang;
using System;
using UnityEngine;


[Serializable]
public class Actions : MonoBehaviour
{
	
	[NonSerialized]
	public static string ONE_PUZZLE_PASSED = "onePuzzlePassed";
	
	[NonSerialized]
	public static string TWO_PUZZLES_PASSED = "twoPuzzlePassed";
	
	[NonSerialized]
	public static string FB_LOGGED_IN = "fbLoggedIn";
}
