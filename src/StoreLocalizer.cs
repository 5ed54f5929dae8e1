using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets the localized font and text for the store's buy-coins label.
/// </summary>
[System.Serializable]
public class StoreLocalizer : MonoBehaviour
{
	public Text BuyZoldText; 

	// Use this for initialization
	public void Start ()
	{
		BuyZoldText.font = FontLocalizer.getFont (FontType.Special);
		BuyZoldText.text = Localizer.getString ("buyZold");
	}
	
	// Update is called once per frame
	public void Update ()
	{
	
	}
}
