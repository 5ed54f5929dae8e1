/*
 * Fills and drives the pre-level popup for one puzzle: it looks up the puzzle's data, shows the
 * play, unlock or not-enough-coins view, fills localized texts and reward tiers, and then spends
 * coins to unlock, loads the level or closes. Init must be called after puzzleId is set; Start
 * only raises the menu's popup-shown flag, which ClosePopup lowers. IDs containing "smo" are read
 * from the slide puzzle table and all load one shared scene. Two tabs switch between the info and
 * goals screens, with the active tab shifted left and drawn on top.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Boo.Lang;

[System.Serializable]
public class PuzzlePreviewPopup : MonoBehaviour
{
	/// <summary>
	/// The active tab is drawn this many units further left, and ChangeActiveTabs moves a tab back
	/// by the same amount when it goes inactive.
	/// </summary>
	private int TAB_CHANGE_STATE_OFFSET_X = 20;
   
	public Text LevelNameText, InfoTabText, GoalsTabText, LevelDescriptionText;
	public GameObject InfoScreen, GoalsScreen, GlobalScreen, NotEnoughZoldScreen;
	public GameObject GoalsTab, InfoTab;
	public GameObject BuyButton, UnlockButton, CloseButton, PlayButton; 
	public string puzzleId;
 
	public AudioSource buttonSound;

	public Sprite ActiveTabImage, InactiveTabImage;
	public Text BronzePlusZoldText;
	public Text BronzeTimeLimitText;
	public Text BronzeTypeText;
	public Text SilverPlusZoldText;
	public Text SilverTimeLimitText;
	public Text SilverTypeText;
	public Text GoldPlusZoldText;
	public Text GoldTimeLimitText;
	public Text GoldTypeText;
	public Text TimeLimitText;
	public Text TimeLimitMaxText;
	public Text UnlockButtonText;
	public Text PlayButtonText;
	public Text BuyButtonText;
	public Text NotEnoughZoldText;
	public Text TipText;
	public Text ZoldCostText;
	 
  	private Hashtable puzzleData;//Puzzle Data for selected puzzle
  	private bool unlockedDefault;
 	/// <summary>
 	/// Read by UnlockLevel, so Init has to run before any unlock.
 	/// </summary>
 	private int price;

	public virtual void Start()
	{
		PuzzlesMenuConfiguration.SetIsPopupShown(true);
	}
	
	public virtual void Init()
	{
		if (puzzleId.Contains("smo"))
		{
			puzzleData = (Hashtable) SlidePuzzleData.PUZZLE_DATA[puzzleId];
		}
    	else
		{
			puzzleData = (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];
		}
 		
      	// Stored as a boxed bool; puzzles unlocked by default skip the price check whatever the
      	// saved lock state.
      	unlockedDefault = (bool) puzzleData["unlockedDefault"];
 
        // Disables all three action buttons so the branch below turns exactly one back on.
        InitButtons();

        if (Configuration.isPuzzleLocked(puzzleId) && !unlockedDefault)
        {

			price = (int) puzzleData["price"];
			
			// Too few coins hides both tabs and every screen except the coin shortage one, leaving
			// Buy as the only usable action.
			if (Configuration.coins() < price)
			{

				InfoScreen.SetActive(false);
				GoalsScreen.SetActive(false);
				GlobalScreen.SetActive(false);
				NotEnoughZoldScreen.SetActive(true);
				
				InfoTab.SetActive(false);
				GoalsTab.SetActive(false);
				
				BuyButton.GetComponent<Button>().interactable = true;
			}
			else
			{
				InfoTab.GetComponent<Image>().sprite = ActiveTabImage;
				
				// The starting layout has both tabs in the inactive position, so only InfoTab is
				// shifted here; ChangeActiveTabs later finds its sprite already active and does
				// not shift it twice.
				InfoTab.transform.position = new Vector3(InfoTab.transform.position.x -  TAB_CHANGE_STATE_OFFSET_X, InfoTab.transform.position.y, 0);
				InfoTab.transform.SetAsLastSibling();
				
				ChangeActiveButton(false);
			 	UnlockButton.GetComponent<Button>().interactable = true;
			}
         }
         else
         {
			InfoTab.GetComponent<Image>().sprite = ActiveTabImage;
			InfoTab.transform.position = new Vector3(InfoTab.transform.position.x -  TAB_CHANGE_STATE_OFFSET_X, InfoTab.transform.position.y, 0);
			InfoTab.transform.SetAsLastSibling();
			
			ChangeActiveButton(true);
		 	PlayButton.GetComponent<Button>().interactable = true;
         }
         
         
         
  
 	
		LevelNameText.font = FontLocalizer.getFont(FontType.Special);
	
		if(puzzleId.Contains("smo"))
			LevelNameText.text = Localizer.getString("Klotski" +  Random.Range(1, 8).ToString());
		else
			LevelNameText.text = Localizer.getString(puzzleId);
		
		UnlockButtonText.font = FontLocalizer.getFont(FontType.Special);
        UnlockButtonText.text = Localizer.getString("mainMenu_unlock");
        
        BuyButtonText.font = FontLocalizer.getFont(FontType.Special);
        BuyButtonText.text = Localizer.getString("mainMenu_unlock");
        
        TimeLimitText.font = FontLocalizer.getFont(FontType.Special);
        TimeLimitText.text = Localizer.getString("puzzleInfoPopup_timeLimit");
     	// Line breaks in the localized string become spaces to keep it on one line.
     	TimeLimitText.text = TimeLimitText.text.Replace("\r"," ").Replace("\n", " ");
     	
		PlayButtonText.font = FontLocalizer.getFont(FontType.Special);
        PlayButtonText.text = Localizer.getString("puzzleInfoPopup_playButton");
        
        GoalsTabText.font = FontLocalizer.getFont(FontType.Special);
	    GoalsTabText.text = Localizer.getString("puzzleInfoPopup_goal");
		
		InfoTabText.font = FontLocalizer.getFont(FontType.Special);
		InfoTabText.text = Localizer.getString("puzzleInfoPopup_infoTap");
		
		//max time to complete the level
		int maxTimeForPuzzle = (int)puzzleData["timeLimit"];
		TimeLimitMaxText.text = Clock.getTime(maxTimeForPuzzle);

		PuzzleType type = (PuzzleType)puzzleData["type"];
		// Any type other than Timed is labelled in moves.
		string typeInfo = (type == PuzzleType.Timed) ? "sec" : "moves";
		
		int maxZold = (int)puzzleData["maxZold"];
		
		// Each reward tier scales maxZold by a configuration factor and rounds, e.g. 150 with a
		// factor of 0.3 shows +45.
		BronzePlusZoldText.text = "+" + Mathf.Round(maxZold * Configuration.BRONZE_COINS).ToString();
		BronzeTimeLimitText.font = FontLocalizer.getFont(FontType.Special);
		// The bronze row shows anything beyond the silver target, prefixed by a greater-than sign.
		BronzeTimeLimitText.text = ">" + puzzleData["targetSilver"];
		BronzeTypeText.text = typeInfo;

		SilverPlusZoldText.text = "+" + Mathf.Round(maxZold * Configuration.SILVER_COINS).ToString();
		SilverTimeLimitText.font = FontLocalizer.getFont(FontType.Special);
		SilverTimeLimitText.text = "" + puzzleData["targetSilver"];
		SilverTypeText.text = typeInfo;
		
		GoldPlusZoldText.text = "+" + Mathf.Round(maxZold * Configuration.GOLD_COINS).ToString();
		GoldTimeLimitText.font = FontLocalizer.getFont(FontType.Special);
		GoldTimeLimitText.text = "" + puzzleData["targetGold"];
		GoldTypeText.text = typeInfo;
		
        NotEnoughZoldText.font = FontLocalizer.getFont(FontType.Special);
        NotEnoughZoldText.text = Localizer.getString("noZoldText");
		
		TipText.font = FontLocalizer.getFont(FontType.Special);
        TipText.text = Localizer.getString("tip_noZoldText");
		
		// Read again here so the cost text and UnlockLevel have the price even for unlocked
		// puzzles.
		price = (int) puzzleData["price"];
		ZoldCostText.font = FontLocalizer.getFont(FontType.Special);
		ZoldCostText.text = price + " ZOLD";
 
		LevelDescriptionText.font = FontLocalizer.getFont(FontType.Normal);
		
		if(puzzleId.Contains("smo"))
			LevelDescriptionText.text = Localizer.getString((string)PuzzleData.PUZZLE_HELP_DATA["Klotski5"]);
		else
			LevelDescriptionText.text = Localizer.getString((string)PuzzleData.PUZZLE_HELP_DATA[puzzleId]);
		
		LevelDescriptionText.text = LevelDescriptionText.text.Replace("\r"," ").Replace("\n", " ");
	}
	
	public virtual void Update()
	{
        // Escape, which Unity also reports for the Android back button, closes the popup.
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			ClosePopup();
		}
	}
  
 	public virtual void InitButtons()
	{
		BuyButton.GetComponent<Button>().interactable = false;
		UnlockButton.GetComponent<Button>().interactable = false;
		PlayButton.GetComponent<Button>().interactable = false;
	}
  
 	public virtual void ChangeActiveButton(bool isPlayActive)
	{
        PlayButton.SetActive(isPlayActive);
        UnlockButton.SetActive(!isPlayActive);
    }
  
    public virtual void ChangeActiveTabs(bool isInfoActive)
	{
    	if (isInfoActive)
		{
    		// Checking the sprite first keeps the tab offsets from stacking when an already active
    		// tab is tapped again; e.g. tapping Info twice still leaves it exactly 20 units left.
    		if(InfoTab.GetComponent<Image>().sprite != ActiveTabImage)
			{
    			InfoTab.GetComponent<Image>().sprite = ActiveTabImage;
    			GoalsTab.GetComponent<Image>().sprite = InactiveTabImage;
				InfoTab.transform.position = new Vector3(InfoTab.transform.position.x -  TAB_CHANGE_STATE_OFFSET_X, InfoTab.transform.position.y, 0);
				GoalsTab.transform.position = new Vector3(GoalsTab.transform.position.x +  TAB_CHANGE_STATE_OFFSET_X, GoalsTab.transform.position.y, 0);
				InfoTab.transform.SetAsLastSibling();
    		}
    	}
        else
		{
        	if(GoalsTab.GetComponent<Image>().sprite != ActiveTabImage)
			{
        		GoalsTab.GetComponent<Image>().sprite = ActiveTabImage;
        		InfoTab.GetComponent<Image>().sprite = InactiveTabImage;
				InfoTab.transform.position = new Vector3(InfoTab.transform.position.x +  TAB_CHANGE_STATE_OFFSET_X, InfoTab.transform.position.y, 0);
				GoalsTab.transform.position = new Vector3(GoalsTab.transform.position.x -  TAB_CHANGE_STATE_OFFSET_X, GoalsTab.transform.position.y, 0);
				GoalsTab.transform.SetAsLastSibling();
        	}
        }
		// Screens are set on every call, so this also clears the coin shortage view.
		InfoScreen.SetActive(isInfoActive);
      	GoalsScreen.SetActive(!isInfoActive);
        GlobalScreen.SetActive(true);
        NotEnoughZoldScreen.SetActive(false);
    }
 
 	public virtual void PlayLevel()
	{
		buttonSound.Play();
		Debug.Log("Play Level");
		
		BackgroundSound.instance.stopMusic();
		
		// The scene lookup runs before the smo check; slide puzzles then override it and store
		// their id in PlayerPrefs under puzzleSelected.
		string scene = (string)Scenes.PUZZLE_SCENES[puzzleId];
		if (puzzleId.Contains("smo"))
		{
			scene = "SlideMeOut";
			PlayerPrefs.SetString("puzzleSelected", puzzleId);
		}
		
		Application.LoadLevel(scene);
	}
  
    public virtual void ClosePopup()
	{
		PuzzlesMenuConfiguration.SetIsPopupShown(false);
		// Destroy takes effect at the end of the frame.
		Destroy(gameObject);
    }
 
  	public virtual void UnlockLevel()
	{
		buttonSound.Play();
		
		// Not enough coins opens the store and leaves the puzzle locked.
		if (Configuration.coins() < price)
		{
			PuzzlesMenuConfiguration.instance.ShowStorePopup();
		}
		else
		{
			// Coins are deducted and the lock cleared before the analytics event and the scene
			// load.
			Configuration.coins(Configuration.coins() - price);
			Configuration.isPuzzleLocked(puzzleId, false);
			
			puzzleUnlocked();
			PlayLevel();
		}
		
	}
  
  	public virtual void BuyLevel()
	{
		// The popup is destroyed after UnlockLevel returns, whether it loaded a level or opened
		// the store.
		UnlockLevel();
		Destroy(gameObject);
	}
  
  	//send flurry 
  	private void puzzleUnlocked()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict["Puzzles"] = puzzleId;
		
		// Logs the unlock with the puzzle id under the Puzzles key.
		Prime31.FlurryAnalytics.logEvent(FlurryEvents.UNLOCKED_PUZZLES, dict, false);
	}
}
