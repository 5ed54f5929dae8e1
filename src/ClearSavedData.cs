/*
 * Registers the button for taps at start. A tap erases all PlayerPrefs data, but only in the
 * editor.
 */
using System;
using Boo.Lang.Runtime;

[System.Serializable]
public class ClearSavedData : UnityEngine.MonoBehaviour
{
	public virtual void  Start()
	{
		InteractionUtils.addObject(gameObject, "onButtonPressed", transform.gameObject);
	}
	
	public virtual void  onButtonPressed()
	{
		print(RuntimeServices.op_Addition("onButtonPressed  :: ", UnityEngine.Application.isEditor));
		// In a built player, a press only prints the log line.
		if (UnityEngine.Application.isEditor)
		{
			UnityEngine.PlayerPrefs.DeleteAll();
			print("ALL SAVED DATA CLEARED");
		}
	}
	
	public virtual void  OnDestroy()
	{
		InteractionUtils.removeObject(gameObject);
	}
}
