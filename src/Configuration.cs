/*
 * Holds the app's build-wide constants as public static fields and wraps PlayerPrefs in pairs of
 * same-named static methods that read and write persisted player state. Each pair shares one key
 * string. The overload without the value argument reads the stored value with a default, and the
 * overload with it overwrites that value. Most readers write the value they just read straight
 * back, so after the first read the key exists in PlayerPrefs holding its default. Boolean entries
 * go through PlayerPrefsProxy, numbers and strings through PlayerPrefs directly, and getCountryId
 * turns a SystemLanguage into a short language code.
 */
using UnityEngine;
using System;

/// <summary>
/// The class derives from MonoBehaviour, yet all its fields and methods are static, so callers use
/// Configuration.X directly without any instance in a scene.
/// </summary>
[Serializable]
public class Configuration : MonoBehaviour
{
	// TARGET BUILD
	[NonSerialized]
	public static bool AMAZON_BUILD = false;
	

	// PUZZLE POINTS COEFFICIENT FOR BRONZE, SILVER AND GOLD COINS
	[NonSerialized]
	public static float BRONZE_COINS = 0.2F;
	/// <summary>
	/// The three coin coefficients sum to exactly 1.0 (0.2 + 0.3 + 0.5); none is derived from
	/// another, so changing one leaves the other two, and therefore the sum, as they are.
	/// </summary>
	[NonSerialized]
	public static float SILVER_COINS = 0.3F;
	[NonSerialized]
	public static float GOLD_COINS = 0.5F;
	
	/// <summary>
	/// The star multipliers rise by 1.1 per tier, 1.5 to 2.6 to 3.7; like every field here they are
	/// mutable statics, so a runtime change lasts for the rest of the process but is never written
	/// to PlayerPrefs.
	/// </summary>
	[NonSerialized]
	public static float STARS_MULTIPLIER_BRONZE = 1.5F;
	[NonSerialized]
	public static float STARS_MULTIPLIER_SILVER = 2.6F;
	[NonSerialized]
	public static float STARS_MULTIPLIER_GOLD = 3.7F;
	
	[NonSerialized]
	public static float POINTS_COEF_1 = 115F;
	[NonSerialized]
	public static float POINTS_COEF_2 = 1000F;
	[NonSerialized]
	public static float POINTS_COEF_3 = 10F;

	// APP INFORMATION
	[NonSerialized]
	public static string APP_NAME = "Brain Puzzle FREE";
	/// <summary>
	/// BUNDLE_INDENTIFIER must stay declared above GOOGLE_LINK and AMAZON_LINK: C# runs static
	/// field initializers in textual order, so if it moved below them the concatenation would see
	/// null and produce only the bare prefix.
	/// </summary>
	[NonSerialized]
	public static string BUNDLE_INDENTIFIER = "com.velsato.brainpuzzle";
	[NonSerialized]
	public static string APP_VERSION = "3.6";
	
	// APP LINKS
	[NonSerialized]
	public static string IOS_LINK = "https://itunes.apple.com/app/id551350177";
	/// <summary>
	/// Built once when the class initializes; assigning a new BUNDLE_INDENTIFIER at runtime does
	/// not update this link or AMAZON_LINK.
	/// </summary>
	[NonSerialized]
	public static string GOOGLE_LINK = "https://play.google.com/store/apps/details?id="  + BUNDLE_INDENTIFIER;
	[NonSerialized]
	public static string AMAZON_LINK = "https://www.amazon.com/gp/mas/dl/android?p=" + BUNDLE_INDENTIFIER;
	
	// NATIVE-X
	[NonSerialized]
	public static int NATIVE_X_APP_ID = 0;
	[NonSerialized]
	public static int NATIVE_X_ACTION_ID = 0;
	
	// GPS ID
	[NonSerialized]
	public static string PLAY_GAME_SERVICES_ID = "YOUR_PLAY_GAME_SERVICES_ID";

	// FB ID for API and authorization
	[NonSerialized]
	public static string FB_SERVICES_AUTORIZATION = "Basic YOUR_DATA_SERVICE_CREDENTIALS";
	[NonSerialized]
	public static string FACEBOOK_ID = "YOUR_FACEBOOK_APP_ID";
	[NonSerialized]
	public static string FACEBOOK_PAGE = "https://www.facebook.com/pages/Brain-Puzzle/331856306881772";
	/// <summary>
	/// APP_VERSION is appended as a query suffix, so the string changes whenever the version does;
	/// this relies on APP_VERSION being declared above, for the same textual-order reason as the
	/// store links.
	/// </summary>
	[NonSerialized]
	public static string FACEBOOK_SHARE_ICON = "https://www.game-studio.example/media/uploads/brain-puzzle-fb-share.jpg"+"?v"+APP_VERSION;
	
	// Twitter API Consumer keys - for login
	[NonSerialized]
	public static string CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	[NonSerialized]
	public static string CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";
	
	// API FOR DATA COLLECTION SERVICES
	[NonSerialized]
	public static string DATA_SERVICE_URL = "https://mobile.puzzle-services.example/dcs/services/collect_data/";
	/// <summary>
	/// These endpoints end with '?', so a query string can be appended to them directly without
	/// adding a separator.
	/// </summary>
	[NonSerialized]
	public static string POPUPS_SERVICE_URL = "https://mobile.puzzle-services.example/101puzzles/getPopups.php?";
	[NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL = "https://mobile.puzzle-services.example/101puzzles/purchase.php?";
	/// <summary>
	/// Purchase, mediation and news endpoints each come in three variants (no suffix, _AMAZON,
	/// _GOOGLE); nothing in this class chooses between them, AMAZON_BUILD included.
	/// </summary>
	[NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL_AMAZON = "http://mobile.puzzle-services.example/101puzzles-amazon/purchase.php?";
	[NonSerialized]
	public static string PURCHASE_DATA_COLLECTION_URL_GOOGLE = "http://mobile.puzzle-services.example/101puzzles-android/purchase.php?";
	
	[NonSerialized]
	public static string MEDIATION_URL = "https://mobile.puzzle-services.example/101puzzles/AdConfiguration.php?version=7";
	[NonSerialized]
	public static string MEDIATION_URL_AMAZON = "https://mobile.puzzle-services.example/101puzzles-amazon/AdConfiguration.php?version=7";
	[NonSerialized]
	public static string MEDIATION_URL_GOOGLE = "https://mobile.puzzle-services.example/101puzzles-android/"+"AdConfiguration.php?version=7";
	
	[NonSerialized]
	public static string NEWS_URL = "https://mobile.puzzle-services.example/101puzzles/admin/services/getnews/?timestamp=0";
	[NonSerialized]
	public static string NEWS_URL_AMAZON = "https://mobile.puzzle-services.example/101puzzles-amazon/admin/services/getnews/?timestamp=0";
	[NonSerialized]
	public static string NEWS_URL_GOOGLE = "https://mobile.puzzle-services.example/101puzzles-android/admin/services/getnews/?timestamp=0";
	
	[NonSerialized]
	public static string EXTERNAL_TAPJOY_URL = "https://www.tapjoy.com/earn?eid=YOUR_TAPJOY_EID&referral=velsato_brain_puzzle";
	
	// in-app-billing key
	[NonSerialized]
	public static string IAB_ANDROID_KEY = "YOUR_ANDROID_IN_APP_BILLING_PUBLIC_KEY";
	
	// TAPJOY
	[NonSerialized] public static string TAPJOY_ID = "YOUR_TAPJOY_IOS_APP_ID";
	/// <summary>
	/// Ids and secrets follow the same per-store split as the endpoints: a plain pair, an _ANDROID
	/// pair and an _AMAZON pair.
	/// </summary>
	[NonSerialized]	public static string TAPJOY_SECRET = "YOUR_TAPJOY_IOS_SECRET";
	[NonSerialized] public static string TAPJOY_ANDROID_ID = "YOUR_TAPJOY_ANDROID_APP_ID";
	[NonSerialized]	public static string TAPJOY_ANDROID_SECRET = "YOUR_TAPJOY_ANDROID_SECRET";
	[NonSerialized] public static string TAPJOY_AMAZON_ID = "YOUR_TAPJOY_AMAZON_APP_ID";
	[NonSerialized]	public static string TAPJOY_AMAZON_SECRET = "YOUR_TAPJOY_AMAZON_SECRET";
	
	// FLURRY: https://dev.flurry.com
	[NonSerialized]
	public static string FLURRY_IOS_KEY = "YOUR_FLURRY_IOS_KEY";
	[NonSerialized]
	public static string FLURRY_ANDROID_KEY = "YOUR_FLURRY_ANDROID_KEY";
	[NonSerialized]
	public static string FLURRY_AMAZON_KEY = "YOUR_FLURRY_AMAZON_KEY";
	
	// CHARTBOOST: https://dashboard.chartboost.com
	[NonSerialized]
	public static string CHARBOOST_ID = "YOUR_CHARTBOOST_IOS_APP_ID";
	[NonSerialized]
	public static string CHARBOOST_SIG = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
	[NonSerialized]
	public static string CHARBOOST_GOOGLE_ID = "YOUR_CHARTBOOST_GOOGLE_APP_ID";
	[NonSerialized]
	public static string CHARBOOST_GOOGLE_SIG = "YOUR_CHARTBOOST_GOOGLE_APP_SIGNATURE";
	[NonSerialized]
	public static string CHARBOOST_AMAZON_ID = "YOUR_CHARTBOOST_AMAZON_APP_ID";
	[NonSerialized]
	public static string CHARBOOST_AMAZON_SIG = "YOUR_CHARTBOOST_AMAZON_APP_SIGNATURE";
	
	// REVMOB: https://sdk2.revmob.com.br/
	[NonSerialized]
	public static string REVMOB_IOS_ID = "YOUR_REVMOB_IOS_APP_ID";
	[NonSerialized]
	public static string REVMOB_GOOGLE_ID = "YOUR_REVMOB_GOOGLE_APP_ID";
	[NonSerialized]
	public static string REVMOB_AMAZON_ID = "YOUR_REVMOB_AMAZON_APP_ID";
	
	//Vungle: https://console.vungle.com
	[NonSerialized]
	public static string VUNGLE_IOS_ID = "YOUR_VUNGLE_IOS_APP_ID";
	[NonSerialized]
	public static string VUNGLE_GOOGLE_ID = "YOUR_VUNGLE_GOOGLE_APP_ID";
	[NonSerialized]
	public static string VUNGLE_AMAZON_ID = "";
	
	/// <summary>
	/// Despite the name, this maps a language rather than a country, mostly to a two-letter ISO
	/// 639-1 code; for example SystemLanguage.German gives "de". Callers must handle two non-code
	/// results: "none" for Unknown and null for any SystemLanguage member without a case.
	/// </summary>
	public static string getCountryId(SystemLanguage country) {
		// Starting at null is what makes every unlisted language return null rather than some
		// default code.
		string id = null;
		switch(country){ 
		case SystemLanguage.Afrikaans: id = "af"; break;
		case SystemLanguage.Arabic: id = "ar"; break;
		case SystemLanguage.Basque: id = "eu"; break;
		case SystemLanguage.Belarusian: id = "be"; break;
		case SystemLanguage.Bulgarian: id = "bg"; break;
		case SystemLanguage.Catalan: id = "ca"; break;
		case SystemLanguage.Chinese: id = "zh"; break;
		case SystemLanguage.Czech: id = "cs"; break;
		case SystemLanguage.Danish: id = "da"; break;
		case SystemLanguage.Dutch: id = "nl"; break;
		case SystemLanguage.English: id = "en"; break;
		case SystemLanguage.Estonian: id = "et"; break;
		case SystemLanguage.Faroese: id = "fo"; break;
		case SystemLanguage.Finnish: id = "fi"; break;
		case SystemLanguage.French: id = "fr"; break;
		case SystemLanguage.German: id = "de"; break;
		case SystemLanguage.Greek: id = "el"; break;
		case SystemLanguage.Hebrew: id = "he"; break;
		case SystemLanguage.Hungarian: id = "hu"; break;
		case SystemLanguage.Icelandic: id = "is"; break;
		case SystemLanguage.Indonesian: id = "id"; break;
		case SystemLanguage.Italian: id = "it"; break;
		case SystemLanguage.Japanese: id = "ja"; break;
		case SystemLanguage.Korean: id = "ko"; break;
		case SystemLanguage.Latvian: id = "lv"; break;
		case SystemLanguage.Lithuanian: id = "lt"; break;
		case SystemLanguage.Norwegian: id = "no"; break;
		case SystemLanguage.Polish: id = "pl"; break;
		case SystemLanguage.Portuguese: id = "pt"; break;
		case SystemLanguage.Romanian: id = "ro"; break;
		case SystemLanguage.Russian: id = "ru"; break;
		// SerboCroatian is reported under the single code "sr".
		case SystemLanguage.SerboCroatian: id = "sr"; break;
		case SystemLanguage.Slovak: id = "sk"; break;
		case SystemLanguage.Slovenian: id = "sl"; break;
		case SystemLanguage.Spanish: id = "es"; break;
		case SystemLanguage.Swedish: id = "sv"; break;
		case SystemLanguage.Thai: id = "th"; break;
		case SystemLanguage.Turkish: id = "tr"; break;
		case SystemLanguage.Ukrainian: id = "uk"; break;
		// Unknown yields the literal "none", so an unrecognised system language and a language
		// missing from this switch give different results (a string versus null).
		case SystemLanguage.Unknown: id = "none"; break;
		case SystemLanguage.Vietnamese: id = "vi"; break;
		}
		return id;
	}
	
	
	/// <summary>
	/// A fresh install reads 0 and, because of the write-back, then has the key stored as 0.
	/// </summary>
	public static int puzzlesPassed(){
		int passed = PlayerPrefs.GetInt("puzzlesPassed", 0);
		PlayerPrefs.SetInt("puzzlesPassed", passed);
		return passed;
	}
	
	/// <summary>
	/// Stores any int as given, negatives included; there is no check against the previous count.
	/// </summary>
	public static void puzzlesPassed(int value){
		PlayerPrefs.SetInt("puzzlesPassed", value);
	}

	public static bool gotWelriviaBonus(){
		string label = "WelriviaBonus";
		bool got_bonus = PlayerPrefsProxy.GetBool(label, false);
		PlayerPrefsProxy.SetBool(label, got_bonus);
		return got_bonus;
	}

	public static void gotWelriviaBonus(bool value){
		string label = "WelriviaBonus";
		PlayerPrefsProxy.SetBool(label, value);
	}

	/// <summary>
	/// Each zold value gets its own flag: the argument is appended to the prefix, so "abc" reads
	/// and writes "gotBonusZold_abc".
	/// </summary>
	public static bool gotBonusZold(string zold){
		string label = "gotBonusZold_"+zold;
		bool got_bonus = PlayerPrefsProxy.GetBool(label, false);
		PlayerPrefsProxy.SetBool(label, got_bonus);
		return got_bonus;
	}

	public static void gotBonusZold(string zold, bool value){
		string label = "gotBonusZold_"+zold;
		PlayerPrefsProxy.SetBool(label, value);
	}

	public static bool gotZoldForFBLogin(){
		string label = "gotZoldForFBLogin";
		bool got_bonus = PlayerPrefsProxy.GetBool(label, false);
		PlayerPrefsProxy.SetBool(label, got_bonus);
		return got_bonus;
	}

	public static void gotZoldForFBLogin(bool value){
		string label = "gotZoldForFBLogin";
		PlayerPrefsProxy.SetBool(label, value);
	}

	public static bool gotZoldForReview(){
		string label = "gotZoldForReview";
		bool got_bonus = PlayerPrefsProxy.GetBool(label, false);
		PlayerPrefsProxy.SetBool(label, got_bonus);
		return got_bonus;
	}

	public static void gotZoldForReview(bool value){
		string label = "gotZoldForReview";
		PlayerPrefsProxy.SetBool(label, value);
	}

	/// <summary>
	/// Sound defaults to true, so it reads as on until soundIsOn(false) has been stored.
	/// </summary>
	public static bool soundIsOn(){
		bool is_on = PlayerPrefsProxy.GetBool("soundIsOn", true);
		PlayerPrefsProxy.SetBool("soundIsOn", is_on);
		return is_on;
	}
	
	public static void soundIsOn(bool value){
		PlayerPrefsProxy.SetBool("soundIsOn", value);
	}

	/// <summary>
	/// The key is type + "_" + user, e.g. ("fb", "42") gives "fb_42"; since either part may itself
	/// contain '_', pairs like ("a_b", "c") and ("a", "b_c") share the key "a_b_c".
	/// </summary>
	public static bool savedUserData(string type, string user){
		string label = type+"_"+user;
		bool is_saved = PlayerPrefsProxy.GetBool(label, false);
		PlayerPrefsProxy.SetBool(label, is_saved);
		return is_saved;
	}
	
	public static void savedUserData(string type, string user, bool value){
		string label = type+"_"+user;
		PlayerPrefsProxy.SetBool(label, value);
	}
	
	/// <summary>
	/// Defaults to false, so ads count as not removed until adsRemoved(true) is stored.
	/// </summary>
	public static bool adsRemoved(){
		bool is_removed = PlayerPrefsProxy.GetBool("adsRemoved", false);
		PlayerPrefsProxy.SetBool("adsRemoved", is_removed);
		return is_removed;
	}
	
	public static void adsRemoved(bool value){
		PlayerPrefsProxy.SetBool("adsRemoved", value);
	}
	
	/// <summary>
	/// Only reports the stored count and never increments it; a caller counts a launch by reading,
	/// adding one and writing back, e.g. a read of 3 followed by appLaunchCounter(4).
	/// </summary>
	public static int appLaunchCounter(){
		int counter = PlayerPrefs.GetInt("appLaunchCount", 0);
		PlayerPrefs.SetInt("appLaunchCount", counter);
		return counter;
	}
	
	public static void appLaunchCounter(int value){
		PlayerPrefs.SetInt("appLaunchCount", value);
	}

	/// <summary>
	/// Stored as an int with default 0; no unit or conversion is applied here.
	/// </summary>
	public static int welriviaBonusTimestamp(){
		int timestamp = PlayerPrefs.GetInt("welriviaBonusTimestamp", 0);
		PlayerPrefs.SetInt("welriviaBonusTimestamp", timestamp);
		return timestamp;
	}

	public static void welriviaBonusTimestamp(int value){
		PlayerPrefs.SetInt("welriviaBonusTimestamp", value);
	}

	public static void isWelriviaBonusAvailable(bool value){
		PlayerPrefsProxy.SetBool("isWelriviaBonusAvailable", value);
	}
	
	/// <summary>
	/// Unlike its siblings, this reader passes no explicit default and does not write the value
	/// back, so reading it leaves PlayerPrefs unchanged.
	/// </summary>
	public static bool isWelriviaBonusAvailable(){
		return PlayerPrefsProxy.GetBool("isWelriviaBonusAvailable");
	}

	/// <summary>
	/// Defaults to true, so the notification counts as visible until false is stored.
	/// </summary>
	public static bool isGetMoreNotificationVisible(){
		string label = "getMoreNotificationVisible";
		bool is_getmore_visible = PlayerPrefsProxy.GetBool(label, true);
		PlayerPrefsProxy.SetBool(label, is_getmore_visible);
		return is_getmore_visible;
	}
	
	public static void isGetMoreNotificationVisible(bool value){
		string label = "getMoreNotificationVisible";
		PlayerPrefsProxy.SetBool(label, value);
	}


	/// <summary>
	/// A first launch reads Scenes.THE_FIRST and, through the write-back, stores it as the last
	/// scene.
	/// </summary>
	public static string lastScene(){
		string last_scene = PlayerPrefs.GetString("lastScene", Scenes.THE_FIRST);
		PlayerPrefs.SetString("lastScene", last_scene);
		return last_scene;
	}
	
	public static void lastScene(string value){
		PlayerPrefs.SetString("lastScene", value);
	}

	/// <summary>
	/// One index per difficulty: the difficulty is appended with no separator, e.g. diff 2 uses
	/// "lastPlayedPuzzleIndex2", and each index defaults to 0 on its own.
	/// </summary>
	public static int lastPlayedPuzzleIndex(int diff){
		int puzzleIndex = PlayerPrefs.GetInt("lastPlayedPuzzleIndex"+diff, 0);
		PlayerPrefs.SetInt("lastPlayedPuzzleIndex"+diff, puzzleIndex);
		return  puzzleIndex;
	}
	
	public static void lastPlayedPuzzleIndex(int diff, int value){
		PlayerPrefs.SetInt("lastPlayedPuzzleIndex"+diff, value);
	}

	/// <summary>
	/// Defaults to difficulty 0 on a fresh install.
	/// </summary>
	public static int lastPlayedDifficulty(){
		int lastDifficulty = PlayerPrefs.GetInt("lastPlayedDifficulty", 0);
		PlayerPrefs.SetInt("lastPlayedDifficulty", lastDifficulty);
		return lastDifficulty;
	}
	
	public static void lastPlayedDifficulty(int value){
		PlayerPrefs.SetInt("lastPlayedDifficulty", value);
	}

	/// <summary>
	/// GetInt without a default returns 0 for a missing key, so a new player starts with 0 coins;
	/// the setter stores any int, with no floor at zero.
	/// </summary>
	public static int coins(){
		int coins = PlayerPrefs.GetInt("coins");
		PlayerPrefs.SetInt("coins", coins);
		return coins;
	}
	
	public static void coins(int value){
		PlayerPrefs.SetInt("coins", value);
	}

	/// <summary>
	/// The key is the puzzle name plus "_points", e.g. "p7" gives "p7_points"; a puzzle never
	/// scored reads 0.
	/// </summary>
	public static int pointsForPuzzle(string puzzle){
		string label = puzzle+"_"+"points";
		int points = PlayerPrefs.GetInt(label);
		PlayerPrefs.SetInt(label, points);
		return points;
	}
	
	public static void pointsForPuzzle(string puzzle, int value){
		string label = puzzle+"_"+"points";
		PlayerPrefs.SetInt(label, value);
	}

	/// <summary>
	/// Uses the suffix "_result", so points and result for the same puzzle are separate entries,
	/// both defaulting to 0.
	/// </summary>
	public static int resultForPuzzle(string puzzle){
		string label = puzzle+"_"+"result";
		int result = PlayerPrefs.GetInt(label);
		PlayerPrefs.SetInt(label, result);
		return result;
	}
	
	public static void resultForPuzzle(string puzzle, int value){
		string label = puzzle+"_"+"result";
		PlayerPrefs.SetInt(label, value);
	}

	/// <summary>
	/// Defaults to true: a puzzle whose flag was never written reads as locked and has true stored,
	/// so unlocking takes an explicit isPuzzleLocked(name, false).
	/// </summary>
	public static bool isPuzzleLocked(string puzzle){
		string label = puzzle+"_"+"locked";
		bool locked = PlayerPrefsProxy.GetBool(label, true);
		PlayerPrefsProxy.SetBool(label, locked);
		return locked;
	}
	
	public static void isPuzzleLocked(string puzzle, bool value){
		string label = puzzle+"_"+"locked";
		PlayerPrefsProxy.SetBool(label, value);
	}
	
	/// <summary>
	/// Defaults to 0 until a value is stored.
	/// </summary>
	public static int adOccurrence(){
		string label = "adOccurrence";
		int value = PlayerPrefs.GetInt(label,0);
		PlayerPrefs.SetInt(label, value);
		return value;
	}
	
	public static void adOccurrence(int value){
		string label = "adOccurrence";
		PlayerPrefs.SetInt(label, value);
	}

	/// <summary>
	/// This value defaults to 50, while the Chartboost, Mobclix and Flurry values below default to
	/// 100; each default only applies until a value is stored, because the reader writes it back.
	/// </summary>
	public static int adMediationRevMob(){
		string label = "adMediationRevMob";
		int value = PlayerPrefs.GetInt(label,50);
		PlayerPrefs.SetInt(label, value);
		return value;
	}
	
	public static void adMediationRevMob(int value){
		string label = "adMediationRevMob";
		PlayerPrefs.SetInt(label, value);
	}

	public static int adMediationChartboost(){
		string label = "adMediationChartboost";
		int value = PlayerPrefs.GetInt(label,100);
		PlayerPrefs.SetInt(label, value);
		return value;
	}
	
	public static void adMediationChartboost(int value){
		string label = "adMediationChartboost";
		PlayerPrefs.SetInt(label, value);
	}

	public static int adMediationMobclix(){
		string label = "adMediationMobclix";
		int value = PlayerPrefs.GetInt(label,100);
		PlayerPrefs.SetInt(label, value);
		return value;
	}
	
	public static void adMediationMobclix(int value){
		string label = "adMediationMobclix";
		PlayerPrefs.SetInt(label, value);
	}

	public static int adMediationFlurry(){
		string label = "adMediationFlurry";
		int value = PlayerPrefs.GetInt(label,100);
		PlayerPrefs.SetInt(label, value);
		return value;
	}
	
	public static void adMediationFlurry(int value){
		string label = "adMediationFlurry";
		PlayerPrefs.SetInt(label, value);
	}
	
	/// <summary>
	/// The id is appended with no separator, e.g. "7" gives "actionCompleted7".
	/// </summary>
	public static bool actionCompleted(string id){
		bool isCompleted = PlayerPrefsProxy.GetBool("actionCompleted"+id, false);
		PlayerPrefsProxy.SetBool("actionCompleted"+id, isCompleted);
		return isCompleted;
	}
	
	public static void actionCompleted(string id, bool value){
		PlayerPrefsProxy.SetBool("actionCompleted"+id, value);
	}

	/// <summary>
	/// A missing key reads as 0.
	/// </summary>
	public static int popupTimestamp(){
		int timestamp = PlayerPrefs.GetInt("popupTimestamp");
		PlayerPrefs.GetInt("popupTimestamp", timestamp);
		return timestamp;
	}
	
	public static void popupTimestamp(int value){
		PlayerPrefs.SetInt("popupTimestamp", value);
	}

	public static string popupLinksList(){
		string linkslist = PlayerPrefs.GetString("popupLinksList");
		PlayerPrefs.GetString("popupLinksList", linkslist);
		return linkslist;
	}
	
	/// <summary>
	/// The whole list is kept as one string; these methods neither split nor join it.
	/// </summary>
	public static void popupLinksList(string value){
		PlayerPrefs.SetString("popupLinksList", value);
	}

	/// <summary>
	/// The id itself is the key, with no prefix, so it shares one namespace with every other key in
	/// this class; an id such as "adsRemoved" would read and write that flag.
	/// </summary>
	public static bool flurryUnique(string id){
		bool isUnique = PlayerPrefsProxy.GetBool(id, false);
		PlayerPrefsProxy.SetBool(id, isUnique);
		return isUnique;
	}
	
	public static void flurryUnique(string id, bool value){
		PlayerPrefsProxy.SetBool(id, value);
	}

	/// <summary>
	/// Kept as a float, so it goes through GetFloat/SetFloat; a missing key reads as 0.
	/// </summary>
	public static float timePurchase(){
		float time = PlayerPrefs.GetFloat("timePurchase");
		PlayerPrefs.SetFloat("timePurchase", time);
		return time;
	}
	
	public static void timePurchase(float value){
		PlayerPrefs.SetFloat("timePurchase", value);
	}
	
	/// <summary>
	/// The stored key is "puzzleMenuX", not the method name; it defaults to 0.
	/// </summary>
	public static int puzzleMenuXPosition(){
		int value = PlayerPrefs.GetInt("puzzleMenuX",0);
		PlayerPrefs.SetInt("puzzleMenuX", value);
		return value;
	}
	
	public static void puzzleMenuXPosition(int value){
		PlayerPrefs.SetInt("puzzleMenuX", value);
	}
	
	/// <summary>
	/// Defaults to false under the key "PushNotificationsSet", which differs from the method name.
	/// </summary>
	public static bool pushNotifSet(){
		bool isSet = PlayerPrefsProxy.GetBool("PushNotificationsSet", false);
		PlayerPrefsProxy.SetBool("PushNotificationsSet", isSet);
		return isSet;
	}
	
	public static void pushNotifSet(bool val){
		PlayerPrefsProxy.SetBool("PushNotificationsSet", val);
	}

}
