/*
 * Text-mesh remove-ads button that registers itself for HUD taps, starts the removeAds purchase
 * and hides itself once ads are removed.
 */
using UnityEngine;

[System.Serializable]
public class RemoveAds : MonoBehaviour
{
	public TextMesh text;
	
	public void Awake ()
	{
		
		text.font = FontLocalizer.getFont (FontType.Special);
		text.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		text.text = Localizer.getString ("removeAds");
		InteractionUtils.addObject (gameObject, "onButtonPressed", gameObject, Utils.getCamera("HudCam"));
		
		updateButton ();
	}
	
	public void onButtonPressed ()
	{
		print ("on remove ads");
		gameObject.audio.Play ();
		// Passes updateButton as the callback name on this object, so the visibility check can run
		// again after the purchase.
		StoreKitOperations.instance.buyProduct ("removeAds", 1, "updateButton", gameObject);
	}
	
	public void updateButton ()
	{
		if(Configuration.adsRemoved ()){
			gameObject.SetActiveRecursively (false);
			gameObject.active = false;
		} else {
			gameObject.SetActiveRecursively (true);
			gameObject.active = true;
		}
	}
	
	public void OnDestroy ()
	{
		InteractionUtils.removeObject (gameObject);
	}
	
}
