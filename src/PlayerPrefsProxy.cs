/*
 * Stores booleans in PlayerPrefs as the ints 1 and 0.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerPrefsProxy : MonoBehaviour {
	public static void SetBool(string key, bool value) {
		PlayerPrefs.SetInt(key, (value ? 1 : 0));
	}
	public static bool GetBool(string key) {
		int num = PlayerPrefs.GetInt(key);
		// Any stored value other than 1 reads as false, and so does an absent key, which reads as
		// 0.
		return ((num != 1) ? false : true);
	}
	public static bool GetBool(string key, bool defaultValue) {
		// HasKey makes the default apply only to missing keys.
		if (PlayerPrefs.HasKey(key)) {
			return PlayerPrefsProxy.GetBool(key);
		}
		return defaultValue;
	}
}
