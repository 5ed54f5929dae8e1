/*
 * Counts whole seconds while unpaused and formats seconds as MM:SS. The clock starts paused.
 * startClock and resumeClock run it, pauseClock keeps the count, and stopClock resets it.
 */
using Boo.Lang;
using System;
using UnityEngine;
using UnityScript.Lang;


[Serializable]
public class Clock : MonoBehaviour
{
	
	private int ONE_SECOND;
	
	private int secondsPassed;
	
	private float currentTime;
	
	private bool isPaused;
	
	public Clock () : base()
	{
		ONE_SECOND = 1;
		isPaused = true;
	}
	
	public virtual void Update ()
	{
		if ( !isPaused )
		{
			currentTime += Time.deltaTime;
			// At most one second is counted per frame, and the remainder carries over; for
			// example, 0.9 plus a 0.3 frame gives one second with 0.2 left.
			if ( !(currentTime < ONE_SECOND) )
			{
				secondsPassed++;
				currentTime -= ONE_SECOND;
			}
		}
	}
	
	public virtual void startClock ()
	{
		if ( gameObject )
		{
			isPaused = false;
			return;
		}
		print("WARNING !!! you must to add this script to GameObject on your scene!");
	}
	
	public virtual void stopClock ()
	{
		isPaused = true;
		currentTime = 0;
		secondsPassed = 0;
	}
	
	public virtual void pauseClock ()
	{
		isPaused = true;
	}
	
	public virtual void resumeClock ()
	{
		isPaused = false;
	}
	
	public virtual int getSeconds ()
	{
		return secondsPassed;
	}
	
	public static string getTime ( int time )
	{
		string _time;
		if ( !(time > 0) )
		{
			_time = "00:00";
		}
		else
		{
			int minutes = UnityBuiltins.parseInt(time) / 60;
			int seconds = time - minutes * 60;
			// For example, 125 gives 2 minutes and 5 seconds, so "02:05".
			_time = ((minutes >= 10) ? string.Empty : "0") + minutes + ":" + ((seconds >= 10) ? string.Empty : "0") + seconds;
		}
		return _time;
	}
	
	public virtual string getTime ()
	{
		return getTime(getSeconds());
	}
}
