/*
 * UI Text remove-ads button. It styles its label, hides itself when ads are already removed, and
 * requests the removeAds product with updateButton as the callback name.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI remove-ads button. clicked blocks repeat purchase requests for 15 seconds after a tap.
/// </summary>
[System.Serializable]
public class RemoveAdsNew : MonoBehaviour {

	public UnityEngine.UI.Text text;
	
	public bool clicked;
	
	public void Awake()
	{
		text.font = FontLocalizer.getFont(FontType.Special);
		text.text = Localizer.getString("removeAds");
		updateButton();
		
		// Reset in both Awake and Start, so every button starts out accepting taps.
		clicked = false;
	}
	
	
	public void Start()
	{
		clicked = false;
	}
	
	public void onButtonPressed ()
	{
		if(!clicked)
		{
			print ("on remove ads");
			PuzzlesMenuConfiguration.instance.PlayButtonSound();;
			StoreKitOperations.instance.buyProduct ("removeAds", 1, "updateButton", gameObject);
			
			clicked = true;
			StartCoroutine(setClickedFalse());
		}
	}

	IEnumerator setClickedFalse()
	{
		yield return new WaitForSeconds(15);
		
		clicked = false;
	}
	
	public void updateButton ()
	{
		// Shows the button exactly when ads are not removed.
		if(Configuration.adsRemoved ()){
			gameObject.SetActiveRecursively (false);
			gameObject.active = false;
		} else {
			gameObject.SetActiveRecursively (true);
			gameObject.active = true;
		}
	}
	
}
