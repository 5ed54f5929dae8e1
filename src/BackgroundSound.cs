using System;
using UnityEngine;

[System.Serializable]
public class BackgroundSound : MonoBehaviour
{

	[System.NonSerialized]
	public static BackgroundSound instance;

	/// <summary>
	/// Persists across scenes. A duplicate logs and is destroyed, so the first keeps playing alone.
	/// </summary>
	public void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		if ( instance ) {
			print ("Only one instance of the BackgroundSound script in a scene is allowed");
			Destroy (gameObject);
		}
		else instance = this;
	}
	
	
	public void startMusic ()
	{
		// The check keeps already playing music from restarting when menus call this again.
		if(!audio.isPlaying)
		audio.Play ();
	}

	public void stopMusic ()
	{
		 audio.Stop ();
	}
}
