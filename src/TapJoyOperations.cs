using UnityEngine;
using System;
	
[Serializable]
public class TapJoyOperations : MonoBehaviour
{
		[NonSerialized]
		public static TapJoyOperations instance = null;

		[NonSerialized]
		public static string INSTALL_AND_LIKE_ID = "YOUR_TAPJOY_INSTALL_AND_LIKE_ID";
		
		[NonSerialized]
	public static string COMPLETE_2_PUZZLES_ID = "YOUR_TAPJOY_COMPLETE_2_PUZZLES_ID";
	
	
		[NonSerialized]
	public static string COMPLETE_1_PUZZLE_ID = "YOUR_TAPJOY_COMPLETE_1_PUZZLE_ID";
		
		/// <summary>
		/// The first instance to wake is kept. Later copies only log a message and stay in the
		/// scene without replacing it.
		/// </summary>
		void  Awake ()
		{
			if (instance)
				print ("Only one instance of the TapJoyOperations script in a scene is allowed");
			else
				instance = this;
		
				
		
		}
		
		
		void destroyMessagePopupTapJoy (){
				PopupManager.instance.clearMessages();
		}
	
	
		
	public void TapjoyConnectSuccess()
	{
	}
	
	//Fired when an Tapjoy Connect fails 
	public void TapjoyConnectFail()
	{
		print("TapjoyConnectFail");
	}
	
	// Fired when a Tap Points request succeeds.
	public void handleTapPointsLoaded(int points)
	{
	}
	
	// Fired when a Tap Points request fails
	public void TapPointsLoadedError()
	{
		print(" __:__ " + "Tap Points Load Error");
	
	}
	
	// Fired when a Tap Points spend request succeeds. 
	
	int zoldToGive=0;
	
	/// <summary>
	/// Credits the pending zoldToGive amount, shows the amount and the new total, then resets it to
	/// zero so a repeated callback cannot credit it twice.
	/// </summary>
	public void TapPointsSpent(int points)
	{
		print(points + " __:__ " + String.Format ("Tap Points spent:{0}",zoldToGive));
		
		Configuration.coins(Configuration.coins()+zoldToGive);
				
		// The popup must render through the HudCam camera, so it is set on every call before
		// showing.
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
				
		
		string message = Localizer.getString("tapJoyRecieve",new string[]{zoldToGive.ToString(),Configuration.coins().ToString()});
	
	// The dismiss handler is passed by method name, so renaming destroyMessagePopupTapJoy breaks
	// closing the popup.
	PopupManager.instance.showMessage(message, "destroyMessagePopupTapJoy", this.gameObject, true);
		
	
		
		zoldToGive = 0;
	}
	
	// Fired when a Tap Points spend request fails
	public void TapPointsSpendError()
	{
		print(" __:__ " + "Tap Points spend Error");
		
		  // Cleared on failure too, so a failed spend's amount never carries into the next
		  // successful one.
		  zoldToGive = 0;
	}
	
	// Fired when a Tap Points award request succeeds
	public void TapPointsAwarded()
	{
		print(" __:__ " + "TapPointsAwarded");
		
	}
	
	// Fired when a Tap Points award request fails
	public void TapPointsAwardError()
	{
		print(" __:__ " + "Tap Points award Error");
		
	}


	#region vg codes
	
	 //Video Events
	public void HandleVideoAdStarted()
	{
		print("HandleVideoAdStarted");
	}
	
	public void HandleVideoAdFailed()
	{
		print("HandleVideoAdFailed");
	}
	public void HandleVideoAdCompleted()
	{
		print("HandleVideoAdCompleted");
	}
	
 //Fired when the currency earned notification is sent. 
	public void CurrencyEarned(int points)
	{
		print("CurrencyEarned- "+points);
		
	}



#endregion
	void  OnApplicationPause(bool pause) {
}



	
void OnDestroy(){
}
}
