// Stand-in for the Vungle video-ad plug-in for Android (VungleAndroid, VungleAndroidManager, global
// namespace as their callers use them): records what it is asked, a video is always available, and a
// test raises the ad-end event itself.
using System;
using System.Collections.Generic;

public static class VungleAndroid
{
	public static bool videoAvailable = true;
	public static readonly List<bool> incentivizedAdverts = new List<bool>();

	public static void Reset()
	{
		videoAvailable = true;
		incentivizedAdverts.Clear();
		VungleAndroidManager.Reset();
	}

	public static void init(string appId) { }
	public static bool isVideoAvailable() => videoAvailable;
	/// <summary>Records the advert (by its close-button flag); the end event is the test's to raise.</summary>
	public static void displayIncentivizedAdvert(bool showCloseButton) => incentivizedAdverts.Add(showCloseButton);
	public static void onPause() { }
	public static void onResume() { }
}

public static class VungleAndroidManager
{
	public static event Action onVungleAdEndEvent;

	/// <summary>For tests: the advert has ended, as the plug-in reports it.</summary>
	public static void raiseAdEnd() => onVungleAdEndEvent?.Invoke();

	internal static void Reset() => onVungleAdEndEvent = null;
}
