/*
 * Keeps one scene-wide RevMobOperations reachable through the static instance field and tracks an
 * adState that starts as NOT_INITIALIZED. It also provides ad-event callbacks, each of which
 * prints one log line.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RevMobOperations : MonoBehaviour
{
	[NonSerialized]
	public static RevMobOperations instance;
	
	public AD_STATE adState;
	private Dictionary<string,string> APP_IDS;

	[NonSerialized]
	public static string TYPE = "fullscreen";

	/// <summary>
	/// Sets the starting state and an empty id map before Awake runs.
	/// </summary>
	public RevMobOperations(){
		adState = AD_STATE.NOT_INITIALIZED;
		APP_IDS = new Dictionary<string, string>();
	}
	

	public void Awake()
	{
		// Unity's bool conversion treats a destroyed object as false, so a new instance takes over
		// once the previous one is gone; a second live instance only logs and leaves instance
		// unchanged.
		if (instance)
			print( "Only one instance of the RevMobOperations script in a scene is allowed" );
		else
			instance = this;
	}

	public void initializeAds()
	{
	}
	
	public void openPopupAd ()
	{
	}

	public void openFullscreenAd ()
	{
	}
	
	public void showAd()
	{
	}

	// Ad succesfully loaded
	public void AdDidReceive (object adUnitType)
	{
		print("[RevMob Sample App - JavaScript] Ad did received");
	}

	// Ad failed to load
	public void AdDidFail (object adUnitType)
	{
		print("[RevMob Sample App - JavaScript] Ad did not received");
	}

	// Ad displayed
	public void AdDisplayed (object adUnitType)
	{
		print("[RevMob Sample App - JavaScript] Ad displayed");
	}

	// User clicked in the ad
	public void UserClickedInTheAd (object adUnitType)
	{
		print("[RevMob Sample App - JavaScript] Ad clicked");
	}

	// User closed the ad
	public void UserClosedTheAd (object adUnitType)
	{
		print("[RevMob Sample App - JavaScript] Ad closed");
	}

}
