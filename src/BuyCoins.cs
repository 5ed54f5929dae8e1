/*
 * Two HUD coin buttons that share the same setup and differ only in their label key and popup. In
 * Awake each one sets its text mesh font, white material and localized label, and registers its
 * GameObject with InteractionUtils so a press calls onButtonPressed. It then places the text and
 * the coin icon along local z. A press plays the attached AudioSource and opens a popup through
 * PopupManager. OnDestroy removes the object from the button handler.
 */
using System;
using UnityEngine;

/// <summary>
/// Buy coins - GameObject.
/// </summary>
[Serializable]
public class BuyCoins : MonoBehaviour
{
    public TextMesh text;
    public GameObject coin;
    
    public virtual void  Awake ()
    {
        this.text.font = FontLocalizer.getFont(FontType.Special);
        this.text.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White); 
        this.text.text = Localizer.getString("buyZold");
        //Add object to button handler.
        InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
        // Moves the text along local z by half the coin renderer's world width, making room for
        // the coin. For example, text at z 0 with a coin 1 unit wide ends at z 0.5.
        var newZpos = this.text.transform.localPosition.z + this.coin.renderer.bounds.extents.x;
        var newPos = this.text.transform.localPosition;
        newPos.z = newZpos;
        this.text.transform.localPosition = newPos;
        // Converts the text's world bounds maximum into this object's local space. The coin's
        // centre is then set half its width plus 0.3 inward from that edge. For example, a local
        // max z of 4 and a half-width of 0.5 give 4 - 0.5 - 0.3 = 3.2.
        newZpos = this.gameObject.transform.InverseTransformPoint(this.text.gameObject.renderer.bounds.max).z - this.coin.renderer.bounds.extents.x - 0.3f;
        var newP = this.coin.transform.localPosition;
        newP.z = newZpos;
        this.coin.transform.localPosition = newP;
    }
    
    public virtual void  onButtonPressed ()
    {
        this.audio.Play();
        // Hands the popup manager the HudCam camera before opening the store popup; FreeCoins
        // skips this step.
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showStorePopup();
    }
    
    public virtual void  OnDestroy ()
    {
        InteractionUtils.removeObject(gameObject);
    }
}

/// <summary>
/// Free coins - GameObject.
/// </summary>
[Serializable]
public class FreeCoins : MonoBehaviour
{
    public TextMesh text;
    public GameObject coin;
    
    public virtual void  Awake ()
    {
        this.text.font = FontLocalizer.getFont(FontType.Special);
        this.text.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White); 
        this.text.text = Localizer.getString("freeZold");
        //Add object to button handler.
        InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject);
        var newZpos = this.text.transform.localPosition.z + this.coin.renderer.bounds.extents.x;
        var newPos = this.text.transform.localPosition;
        newPos.z = newZpos;
        this.text.transform.localPosition = newPos;
        newZpos = this.gameObject.transform.InverseTransformPoint(this.text.gameObject.renderer.bounds.max).z - this.coin.renderer.bounds.extents.x - 0.3f;
        var newP = this.coin.transform.localPosition;
        newP.z = newZpos;
        this.coin.transform.localPosition = newP;
    }
    
    public virtual void  onButtonPressed ()
    {
        this.audio.Play();
        PopupManager.instance.showFreeZoldPopup();
    }
    
    public virtual void  OnDestroy ()
    {
        InteractionUtils.removeObject(gameObject);
    }
}
