/*
 * Coin store popup. Awake fetches the SelectableButtonsController on the same object and hands it
 * hudCam. It also registers the close and buy buttons so presses call onClosePressed and
 * onBuyPressed here, and it localizes both labels. Buying passes the selected pack id to
 * StoreKitOperations. Closing destroys the popup and clears PopupManager messages, and OnDestroy
 * unregisters both buttons.
 */
using UnityEngine;

public class StorePopupScript : MonoBehaviour {
	public Camera hudCam;
    public GameObject closeButton;
    public GameObject buyButton;
    public TextMesh buyButtonLabel;
    public TextMesh label;

    SelectableButtonsController coinsPackControllerScript;

	public virtual void Awake(){
        // Looked up by type name; the controller must sit on this same GameObject.
        coinsPackControllerScript = (SelectableButtonsController)this.gameObject.GetComponent("SelectableButtonsController");
        coinsPackControllerScript.hudCam = this.hudCam;
        InteractionUtils.addObject(closeButton, "onClosePressed", this.gameObject, this.hudCam);
        InteractionUtils.addObject(buyButton, "onBuyPressed", this.gameObject, this.hudCam);
        
        label.font = FontLocalizer.getFont(FontType.Special);
        label.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        label.text = Localizer.getString("storePopup_label");

        buyButtonLabel.font = FontLocalizer.getFont(FontType.Special);
        buyButtonLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
        buyButtonLabel.text = Localizer.getString("storePopup_buyButton");
	}

    public virtual void onBuyPressed() {
        buyButton.audio.Play();

        if (Application.isEditor) {
            // Editor-only shortcut: a balance of 250 becomes 1250 before the purchase call still
            // runs.
            Configuration.coins(Configuration.coins() + 1000);
        }

        // The store operations receive this popup's camera before the purchase starts.
        StoreKitOperations.instance.hudCam = this.hudCam;

        var selectedPackId = coinsPackControllerScript.selectedId();
        print("on buy pressed" + " " + selectedPackId);
        StoreKitOperations.instance.buyProduct(selectedPackId, 1, null, null);
    }
	 
    public virtual void onClosePressed(){
        GameObject.Destroy(this.gameObject);
        PopupManager.instance.clearMessages();
    }

	public virtual void OnDestroy(){
        // Balances the two addObject registrations made in Awake.
        InteractionUtils.removeObject(closeButton);
        InteractionUtils.removeObject(buyButton);
	}
}
