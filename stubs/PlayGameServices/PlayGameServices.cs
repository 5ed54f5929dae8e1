// Stand-in for Prime31's Google Play Game Services plug-in (PlayGameServices, global namespace as its
// callers use it): sign-in succeeds at once; scores submitted and leaderboards shown are recorded.
using System.Collections.Generic;

public static class PlayGameServices
{
	// ---- test control: set only by tests ----
	public static bool signInSucceeds = true;

	// ---- what the code asked ----
	public static bool signedIn;
	public static readonly List<(string leaderboardId, long score)> scores = new List<(string, long)>();
	public static readonly List<string> leaderboardsShown = new List<string>();

	public static void Reset()
	{
		signInSucceeds = true;
		signedIn = false;
		scores.Clear();
		leaderboardsShown.Clear();
	}

	public static void init(string clientId, bool requestAppStateScope, bool fetchMetadataAfterAuthentication, bool pauseUnityWhileShowingFullScreenViews) { }
	public static void authenticate() { if (signInSucceeds) signedIn = true; }
	public static bool isSignedIn() => signedIn;
	public static void submitScore(string leaderboardId, long score) => scores.Add((leaderboardId, score));
	public static void showLeaderboard(string leaderboardId) => leaderboardsShown.Add(leaderboardId);
}
