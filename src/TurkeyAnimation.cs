/*
 * Shows a clickable animated turkey only while a Heyzap interstitial ad is ready. If one is ready
 * at wake, the turkey fades in over a second, then cycles texture frames every 0.1 seconds and
 * hops up and back down on a timer. Otherwise this object and the turkey are deactivated and
 * checkForChartboostAd polls every second. Tapping the turkey shows the ad, resets the turkey to
 * its start state and restarts polling, and a later available ad brings the turkey back through
 * the same fade-in.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class TurkeyAnimation : MonoBehaviour
{

    public Texture2D[] animationTextures;

    public Texture2D[] holeTextures;

    public UnityEngine.GameObject turkey;

    public UnityEngine.GameObject hole;

    /// <summary>
    /// Instance material taken from the turkey's renderer; both the fade alpha and the frame
    /// texture are written here.
    /// </summary>
    private Material material;

    private Material holeMaterial;

    private int frameIndex;

    /// <summary>
    /// Seconds between frames in changeFrame.
    /// </summary>
    private float changeFrameTime = 0.1f;

    /// <summary>
    /// Vertical distance in world units for each hop; the up and down moves cancel out.
    /// </summary>
    private int turkeyFlightPosition = 1;

    /// <summary>
    /// Captured in Awake and restored on every reset, so hops that are cut short do not leave the
    /// turkey displaced.
    /// </summary>
    private Vector3 turkeyInitPosition;

    /// <summary>
    /// Each value indexes animationTextures, so that array needs at least 12 entries; the 73 steps
    /// take about 7.3 seconds at 0.1 seconds per frame.
    /// </summary>
    private int[] animationIndexes = new int[] {0, 10, 11, 11, 11, 11, 0, 10, 11, 11, 11, 11, 1, 2, 3, 4, 5, 6, 7, 8, 9, 5, 6, 7, 8, 9, 5, 6, 7, 
		8, 9, 5, 6, 7, 8, 9, 5, 6, 7, 8, 9, 5, 6, 7, 8, 9, 5, 4, 3, 2, 1, 0, 10, 11, 11, 11, 11, 0, 10, 11, 11, 11, 11};

    private bool turkeyEnabled;

    private float checkForAvailableAdInterval = 1f;

    public virtual void Awake()
    {
        turkeyInitPosition = turkey.transform.position;
        // material is only assigned here or in checkForChartboostAd, so the fade and frame methods
        // depend on an ad having been available first.
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            material = turkey.renderer.material;
            material.color = new Color(material.color.r, material.color.g, material.color.b, 0);
            turkeyEnabled = true;
        }
    }

    public virtual void Start()
    {
        if (turkeyEnabled)
        {
            setTurkeyVisible(); 
        }
        else
        {
            gameObject.SetActive(turkeyEnabled);
            turkey.SetActive(turkeyEnabled);
            InvokeRepeating("checkForChartboostAd", checkForAvailableAdInterval, checkForAvailableAdInterval);
        }
    }
	
	private void setTurkeyVisible()
	{
		print("setTurkeyVisible :: material: " + material);
		turkey.transform.position = turkeyInitPosition;
        // The tween runs on this object, not on the turkey, so iTween.Stop(turkey) elsewhere does
        // not cancel it.
        iTween.ValueTo( gameObject, new Hashtable(){
            {"time",1},
            {"from",0},
            {"to",1},
            {"onupdatetarget",gameObject},
			{"onupdate","onUpdateTurkeyValue"},
			{"oncompletetarget",gameObject},
			{"oncomplete","onCompleteTurkeyValue"}
        });
	}

    void changeFrame()
    {
        frameIndex++;
        // frameIndex is incremented before use, so the first frame shown is step 1. After the last
        // step it wraps to 0 and schedules hops 1.1 and 4.7 seconds later, the same gaps as the
        // first loop, whose frames start at 1 second with hops at 2.1 and 5.7.
        if (frameIndex > animationIndexes.Length - 1)
        {
            frameIndex = 0;
            Invoke("turkeyFlyUp", 1.1f);
            Invoke("turkeyFlyDown", 4.7f);
        }
        int textureNum = animationIndexes[frameIndex];

        material.mainTexture = animationTextures[textureNum];
    }
    void turkeyFlyUp()
    {
        Vector3 pos = turkey.transform.position;
        // Moves one unit up over one second, relative to wherever the turkey is now.
        pos.y += turkeyFlightPosition;
        iTween.MoveTo(
            turkey, new Hashtable() {
                {"position", pos},
                {"time", 1f}
            }
            );
    }

    void turkeyFlyDown()
    {
        Vector3 pos = turkey.transform.position;
        pos.y -= turkeyFlightPosition;
        iTween.MoveTo(
            turkey, new Hashtable() {
                {"position", pos},
                {"time", 1f}
            }
            );
    }

    public virtual void onUpdateTurkeyValue(float val)
    {
		material.color = new Color(material.color.r, material.color.g, material.color.b, val);
    }

    public virtual void onCompleteTurkeyValue()
    {
		material.color = new Color(material.color.r, material.color.g, material.color.b, 1f);
		InvokeRepeating("changeFrame", 1, changeFrameTime);
	    Invoke("turkeyFlyUp", 2.1f);
        Invoke("turkeyFlyDown", 5.7f);
        // The turkey accepts taps only once it is fully visible.
        InteractionUtils.addObject(turkey, "OnTurkeyPressed", gameObject, Utils.getCamera("HudCam"));
    }

    void OnTurkeyPressed()
    {
        if (turkeyEnabled)
        {
            Heyzap.HZInterstitialAd.Show();
            turkeyEnabled = false;
            // Deactivates this object and the turkey, then puts the turkey back at the first
            // frame, zero alpha and its start position, so the next fade-in starts from that
            // state.
            gameObject.SetActive(turkeyEnabled);
            turkey.SetActive(turkeyEnabled);
            iTween.Stop(turkey);
            turkey.transform.position = turkeyInitPosition;
            material.mainTexture = animationTextures[0];
			material.color = new Color(material.color.r, material.color.g, material.color.b, 0f);
            frameIndex = 0;
            // Cancels every pending invoke on this behaviour, including the frame loop and any
            // scheduled hop, before polling starts.
            CancelInvoke();
            InvokeRepeating("checkForChartboostAd", checkForAvailableAdInterval, checkForAvailableAdInterval);
        }
    }

    public virtual void checkForChartboostAd()
    {
        // Polls once per interval; when an ad is ready, CancelInvoke stops the polling itself and
        // the fade-in starts again.
        if (Heyzap.HZInterstitialAd.IsAvailable())
        {
            material = turkey.renderer.material;
            material.color = new Color(material.color.r, material.color.g, material.color.b, 0);
            turkeyEnabled = true;
            gameObject.SetActive(turkeyEnabled);
            turkey.SetActive(turkeyEnabled);
            iTween.Stop(turkey);
            turkey.transform.position = turkeyInitPosition;
            CancelInvoke();
            setTurkeyVisible();
        }
    }

	public virtual void OnDestroy(){
		// Only the turkey was registered, so only it is removed.
		InteractionUtils.removeObject(turkey);
	}

    public virtual void Main()
    {
        
    }

}
