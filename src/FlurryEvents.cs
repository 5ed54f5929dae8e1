using System;

/// <summary>
/// Names of the analytics events and of their parameters and values. UNIQUE + an event name is the
/// PlayerPrefs key that marks an event as already logged once on this device.
/// </summary>
[Serializable]
public class FlurryEvents
{
	public static string UNIQUE = "unique_";

	// parameters and values
	public static string BY_UNIQUE = "By unique";
	public static string BY_SESSION = "By session";
	public static string YES = "Yes";
	public static string NO = "No";

	// events
	public static string ENTRY_EVENT = "Entry";
	public static string SOUND_ENABLED = "Sound enabled";
	public static string GET_MORE = "Get more";
	public static string UNLOCKED_PUZZLES = "Unlocked puzzles";
	public static string FACEBOOK_LOGIN = "Facebook login";
	public static string FACEBOOK_SHARES = "Facebook shares";
	public static string FIRST_PURCHASE = "First purchase";
	public static string SECOND_PURCHASE = "Second purchase";
	public static string PURCHASE_CANCEL = "Purchase cancel";
	public static string SCENE_BEGIN = "Scene begin";
	public static string SUBSCRIBE_FORM = "Subscribe form";
}
