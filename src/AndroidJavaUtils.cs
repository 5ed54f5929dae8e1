using System;
using UnityEngine;

/// <summary>
/// Device helpers for Android.
/// </summary>
public class AndroidJavaUtils
{
	/// <summary>
	/// The language the app runs in, as the engine reports the device's language.
	/// </summary>
	public static SystemLanguage GetApplicationSystemLanguage()
	{
		return Application.systemLanguage;
	}
}
