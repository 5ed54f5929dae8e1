using System;
using System.Collections;
using Boo;
using Boo.Lang;
using P31RestKit.MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using Image = UnityEngine.UI.Image;
using Text = UnityEngine.UI.Text;

/// <summary>
/// Displays a clickable miniature button representing a puzzle.
/// </summary>
[Serializable]
public class NewGameIcon : MonoBehaviour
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
    /// <summary>
    /// Is the puzzle unlocked by default.
    /// </summary>
    public bool unlockedDefault;
    public bool commingSoon;
    /// <summary>
    /// The locked texture icon state.
    /// </summary>
    String lockedTexture = "choose_hidden_frame";
    private Hashtable puzzleData;
    public Image iconObject;
    public GameObject starsParent;
    public NewStarsIcons starsIconsScript;
    public GameObject costParent;
    public Text costText;
    private bool mouseDown;
    private int oldCoins;
    public GameObject LevelPreviewPopup;

    public virtual void Start()
    {
        updateIcon();
    }

    /// <summary>
    /// Selects appropriate game icon texture state considering 
    /// whether it is locked or unlocked
    /// </summary>
    private void updateIcon()
    {
        // Ids containing "smo" are read from the slide puzzle data; all others come from the
        // classic data.
        if (puzzleId.Contains("smo"))
            puzzleData = (Hashtable)SlidePuzzleData.PUZZLE_DATA[puzzleId];
        else
            puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];

        // Unlike GameIcon, this class leaves oldCoins at 0 in Start. The first Update therefore
        // redraws whenever the balance is not 0.
        if (Configuration.isPuzzleLocked(puzzleId) && !unlockedDefault)
        {
            if (Configuration.coins() < price)
            {
                // Locked and unaffordable shows the frame sprite, untinted and with no price.
                iconObject.sprite = (Sprite)NewGameIcons.instance.ICONS[lockedTexture];
                iconObject.color = new Color32(255, 255, 255, 255);
                costParent.SetActive(false);
            }
            else
            {
                if (puzzleId.Contains("smo"))
                    iconTexture = "klotski" + UnityEngine.Random.Range(1, 4).ToString() + "_icon";

                iconObject.sprite = (Sprite)NewGameIcons.instance.ICONS[iconTexture];
                // Dark grey tint marks a puzzle that is locked but affordable.
                iconObject.color = new Color32(80, 80, 80, 255);
                costParent.SetActive(true);
                // The cost and stars canvases override sorting so they draw above the icon image.
                costParent.GetComponent<Canvas>().overrideSorting = true;
                costText.font = FontLocalizer.getFont(FontType.Special);
                // The price label comes from the puzzle data rather than from the price field.
                costText.text = puzzleData["price"].ToString();
            }
        }
        else
        {
            if (puzzleId.Contains("smo"))
            {
                iconTexture = "klotski" + UnityEngine.Random.Range(1, 4).ToString() + "_icon";
                print(iconTexture);
            }

            iconObject.sprite = (Sprite)NewGameIcons.instance.ICONS[iconTexture];
            iconObject.color = new Color32(255, 255, 255, 255);
            costParent.SetActive(false);
        }
        if (Configuration.pointsForPuzzle(puzzleId) > 0)
        {
            starsParent.SetActive(true);
            starsParent.GetComponent<Canvas>().overrideSorting = true;
            // Stars are turned on once points exist; no branch turns them off again.
            starsIconsScript.Initialize(puzzleId);
        }
    }

    /// <summary>
    /// Callback invoked when puzzle button is clicked. It only marks the
    /// button as pressed; doClick opens the popup window.
    /// </summary>
    private void onButtonPressed()
    {
        mouseDown = true;
    }
    
    public virtual void Update() {
        if (oldCoins != Configuration.coins()) {
            oldCoins = Configuration.coins();
            updateIcon();
        }
    }

    public virtual void doClick()
    {
        // Clicks are ignored for ids containing "commingSoon" and while another popup is shown.
        if (!puzzleId.Contains("commingSoon") && !PuzzlesMenuConfiguration.GetIsPopupShown())
        {
            AudioSource audio = GetComponent<AudioSource>();
            if (audio) audio.Play();
            onButtonPressed();
            GameObject popup = (GameObject)Instantiate(LevelPreviewPopup);
            var scenePopup = popup.GetComponent<PuzzlePreviewPopup>();
            var canvas = GameObject.Find("Canvas");
            scenePopup.puzzleId = puzzleId;
            // Init runs before the popup is parented under the Canvas.
            scenePopup.Init();
            popup.transform.SetParent(canvas.transform);
            popup.transform.position = new Vector3(canvas.transform.position.x, canvas.transform.position.y,
                              canvas.transform.position.z);
        // Scale is reset to 1 after parenting so the popup is not scaled by the Canvas transform.
        popup.transform.localScale = new Vector3(1F, 1F, 1F);
        popup.GetComponent<Canvas>().overrideSorting = true;
		}
    }
}
