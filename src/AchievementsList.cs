/*
 * Holds two shared lookup tables of achievement ids, created empty once for the type.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class AchievementsList : MonoBehaviour
{
	
	[NonSerialized]
	public static Hashtable GC_ACHIEVEMENTS_IDS = new Boo.Lang.Hash();
	
	[NonSerialized]
	public static Hashtable OF_ACHIEVEMENTS_IDS = new Boo.Lang.Hash();
}
