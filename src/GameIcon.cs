using System;
using Boo;
using P31RestKit.MiniJSON;
using UnityEngine;

/// <summary>
/// Displays a clickable miniature button representing a puzzle.
/// </summary>
[Serializable]
public class GameIcon : MonoBehaviour
{
    public ScrollingScript scrollerScript;
    public PuzzlesMenuMain mainScript;
    /// <summary>
    /// The price for unlocking the puzzle in coins.
    /// </summary>
    public int price;
    /// <summary>
    /// The puzzle identifier.
    /// </summary>
    public String puzzleId;
    /// <summary>
    /// The texture available icon state.
    /// </summary>
    public string iconTexture;
    public string hiddenTexture;
    /// <summary>
    /// Is the puzzle unlocked by default.
    /// </summary>
    public bool unlockedDefault;
    public bool commingSoon;
    /// <summary>
    /// The locked texture icon state.
    /// </summary>
    String lockedTexture = "choose_hidden_frame";
    public GameObject iconObject;
    public GameObject checkIcon;
    public GameIconPrice priceIconScript;
    public StarsIcons starsIconsScript;
    public TextMesh pointsText;
    private bool mouseDown;
    private int oldCoins;

    public virtual void Start()
    {
        // The icon is drawn before the coin balance is cached, so the first Update also compares
        // against a balance read after drawing; any change between these lines triggers one extra
        // redraw.
        updateIcon();
        starsIconsScript.puzzleId = puzzleId;
        oldCoins = Configuration.coins();
        // Coming-soon tiles are never registered with InteractionUtils, so presses on them never
        // reach doClick.
        if (!commingSoon)
            InteractionUtils.addObject(gameObject, "doClick", gameObject);
    }

    /// <summary>
    /// Selects appropriate game icon texture state considering 
    /// whether it is locked or unlocked
    /// </summary>
    private void updateIcon()
    {
        // A puzzle counts as locked only while Configuration reports it locked and it is not
        // unlocked by default; otherwise the available texture is shown and the price is hidden.
        if (Configuration.isPuzzleLocked(puzzleId) && !unlockedDefault)
        {
            // Locked and unaffordable shows the generic frame with no price; locked but affordable
            // shows the hidden texture with the price visible.
            if (Configuration.coins() < price)
            {
                iconObject.renderer.material.mainTexture = (Texture)GameIcons.instance.ICONS[lockedTexture];
                priceIconScript.enable(false);
            }
            else
            {
                // Puzzle ids containing "smo" pick one of three textures at random, since
                // Random.Range with ints excludes the upper bound: 1, 2 or 3. Each coin change can
                // therefore show a different variant.
                if (puzzleId.Contains("smo"))
                {
                    hiddenTexture = "klotski" + UnityEngine.Random.Range(1, 4).ToString() + "_freeze_icon";
                    print(hiddenTexture);
                }
                iconObject.renderer.material.mainTexture = (Texture)GameIcons.instance.ICONS[hiddenTexture];
				priceIconScript.enable(true);
            }
			// The price text is set even when it is hidden, so the layout is ready if the tile
			// later becomes affordable.
			priceIconScript.setPrice(price);
        }
        else
        {
            if (puzzleId.Contains("smo"))
            {
                iconTexture = "klotski" + UnityEngine.Random.Range(1, 4).ToString() + "_icon";
                print(iconTexture);
            }
            iconObject.renderer.material.mainTexture = (Texture)GameIcons.instance.ICONS[iconTexture];
            priceIconScript.enable(false);
        }
        // Zero points hides both the check mark and the points label.
        if (Configuration.pointsForPuzzle(puzzleId) > 0)
        {
            checkIcon.renderer.enabled = true;
            pointsText.renderer.enabled = true;
            pointsText.text = Configuration.pointsForPuzzle(puzzleId).ToString();
        }
        else
        {
            checkIcon.renderer.enabled = false;
            pointsText.renderer.enabled = false;
        }
    }

    /// <summary>
    /// Callback invoked when puzzle button is clicked. The popup window
    /// calling and ui editing is processed here.
    /// </summary>
    private void onButtonPressed()
    {
        mouseDown = true;

        mainScript.saveSrollPosition();
    }
	
	public virtual void Update() {
	    // Tiles poll the coin balance every frame and redraw only when it differs from the last
	    // value seen.
	    if (oldCoins != Configuration.coins()) {
	        oldCoins = Configuration.coins();
	        updateIcon();
	    }
	}

    public virtual void doClick(){
        AudioSource audio = GetComponent<AudioSource>();
        if(audio) audio.Play();
        onButtonPressed();
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showPuzzleInfoPopup(puzzleId, false, true);
    }
	
	/// <summary>
	/// Unregisters the tile so InteractionUtils keeps no reference to a destroyed object.
	/// </summary>
	public virtual void OnDestroy() {
        InteractionUtils.removeObject(gameObject);
	}
}
