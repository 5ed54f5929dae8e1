/*
 * Places a present near the top-right corner of the HUD camera view. Two seconds after start it
 * flips a background through a texture sequence, then fades the present in, makes it pulse, and
 * registers it as a tap target that shows an interstitial ad.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class PresentAnimation : MonoBehaviour
{
    public float edgeOffsetX;

    public float edgeOffsetY = 2f;

    public UnityEngine.GameObject present;

    public UnityEngine.GameObject presentBackground;

    public Texture2D[] backgroundTextures;

    public float backgroundAnimDelay = 0.1f;

    public float backgroundAnimSpeed = 0.05f;

    private int counter;

    private UnityEngine.Camera hudCam;

    public virtual void Start()
    {
        hudCam = Utils.getCamera("HudCam");
        // The offsets are applied twice, once in screen pixels before the conversion and again in
        // world units after it, so edgeOffsetY 2 puts the object 2 pixels plus 2 world units below
        // the top edge.
        Vector3 corner = hudCam.ScreenToWorldPoint(new Vector3( Screen.width - edgeOffsetX, Screen.height - edgeOffsetY, 0 ));
        gameObject.transform.position = new Vector3(corner.x - edgeOffsetX, corner.y - edgeOffsetY, gameObject.transform.position.z );
        StartCoroutine(BeginPresentAnimation());
    }

    public virtual IEnumerator BeginPresentAnimation()
    {
        yield return new WaitForSeconds(2);
        presentBackground.SetActive(true);
        // Steps the background every 0.05 seconds after a 0.05-second delay.
        InvokeRepeating("AnimatePresentBackground", 0.05f, 0.05f);
    }

    void AnimatePresentBackground()
    {
        // counter is never reset, so the sequence plays once; with 10 textures the tenth tick
        // shows the last frame and the eleventh stops the repeat and reveals the present.
        if (counter < backgroundTextures.Length)
        {
            presentBackground.renderer.material.mainTexture = backgroundTextures[counter];
            counter++;
		}
		else        
		{
            CancelInvoke("AnimatePresentBackground");
            present.SetActive(true);
            // FadeFrom with amount 0 starts the present fully transparent and fades it to its
            // current alpha over 2 seconds before AnimatePresent runs.
            iTween.FadeFrom(
                present, new Hashtable() {
                    {"time", 2f},
                    {"amount", 0f},
                    {"onComplete", "AnimatePresent"},
                    {"onCompleteTarget", gameObject}
                }
                );
        }

    }

    void AnimatePresent()
    {
        // Taps are registered only after the fade, so the present cannot be pressed while it
        // appears.
        InteractionUtils.addObject(present, "OnPresentPressed", gameObject, Utils.getCamera("HudCam"));
        // Repeats a 1-second punch with a 1-second delay, indefinitely.
        iTween.PunchScale(
            present, new Hashtable() {
                {"time", 1f},
                {"delay", 1f},
                {"amount", new Vector3(0.5f,0.5f,0.5f)},
                {"loopType", "loop"}
            }
            );
    }

    void OnPresentPressed(){
        Heyzap.HZInterstitialAd.Show();
    }

    public virtual void Main()
    {
        
    }

}
