/*
 * Builds a puzzle details popup from a puzzle table entry: title, time limit, three reward frames
 * and help text. Its buttons are wired to a HUD camera by method name. Awake reads the entry and
 * styles every label, so puzzleId must be set before the object is created; Start and
 * updateButtons then choose which controls show. Taps reach onClosePressed, onInfoPressed,
 * onBuyPressed and onPlayPressed through InteractionUtils, and OnDestroy unregisters the buttons.
 * A purchase deducts coins, unlocks the puzzle and continues into the same play path, which fades
 * out, stops the shared music and loads the puzzle's scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Prime31;

[System.Serializable]
public class PuzzleInfoPopup : MonoBehaviour
{	
	/// <summary>
	/// Set for a popup opened during play: buy and play are hidden, and closing removes only this
	/// popup instead of clearing all messages.
	/// </summary>
	public bool inGamePopup = false;
	public Camera hudCam;
	
	public string puzzleId;
	public TextMesh titleText;
	public TextMesh maxTimeText;
	public GameObject clockIcon;
	public PuzzleInfoFrame[] frames;
	
	public TextMesh noZoldText;
	public TextMesh tipText;
	
	public GameObject closeButton;
	public GameObject infoButton;
	public GameObject playButton;
	public GameObject buyButton;
	
	public TextMesh helpContent;
	public TextMesh buyButtonLabel;
	public TextMesh playButtonLabel;
	public TextMesh timeLimitLabel;
	
	public TextMesh infoTabLabel1;
	public TextMesh infoTabLabel2;
	public TextMesh goalTabLabel1;
	public TextMesh goalTabLabel2;
	
	public GameObject priceIcon;
	public TextMesh priceText;
	
	/// <summary>
	/// Row of PuzzleData.PUZZLE_DATA or SlidePuzzleData.PUZZLE_DATA for puzzleId. It is loaded in
	/// Awake and read by updateButtons and onBuyPressed, so those cannot run before Awake.
	/// </summary>
	Hashtable puzzleData;
	
	/// <summary>
	/// Set once play starts, so repeat taps or a close during the fade cannot start a second load
	/// or destroy the popup early.
	/// </summary>
	bool playPressed = false;

	public void Awake ()
	{			
		if (!inGamePopup) {
			buyButtonLabel.font = FontLocalizer.getFont (FontType.Special);
			buyButtonLabel.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
			buyButtonLabel.text = Localizer.getString ("mainMenu_unlock");
			
			playButtonLabel.font = FontLocalizer.getFont (FontType.Special);
			playButtonLabel.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
			playButtonLabel.text = Localizer.getString ("puzzleInfoPopup_playButton");
		}
		else
		{
			// In-game popups never offer buying or playing, so both buttons and their labels are
			// switched off and never registered.
			buyButtonLabel.gameObject.active = false;
			playButtonLabel.gameObject.active = false;
			
			buyButton.SetActiveRecursively(false);
			buyButton.active = false;
			playButton.SetActiveRecursively(false);
			playButton.active = false;
		}
		
		
		timeLimitLabel.font = FontLocalizer.getFont (FontType.Special);
		timeLimitLabel.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		timeLimitLabel.text = Localizer.getString ("puzzleInfoPopup_timeLimit");
		
		priceText.gameObject.active = false;
		priceText.font = FontLocalizer.getFont (FontType.Special);
		priceText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		priceIcon.active = false;
				
		infoTabLabel1.font = FontLocalizer.getFont (FontType.Special);
		infoTabLabel1.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		infoTabLabel1.text = Localizer.getString ("puzzleInfoPopup_infoTap");
		
		infoTabLabel2.font = FontLocalizer.getFont (FontType.Special);
		infoTabLabel2.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		infoTabLabel2.text = Localizer.getString ("puzzleInfoPopup_infoTap");
		
		goalTabLabel1.font = FontLocalizer.getFont (FontType.Special);
		goalTabLabel1.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		goalTabLabel1.text = Localizer.getString ("puzzleInfoPopup_goal");
		
		goalTabLabel2.font = FontLocalizer.getFont (FontType.Special);
		goalTabLabel2.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		goalTabLabel2.text = Localizer.getString ("puzzleInfoPopup_goal");
		print (puzzleId);
		// Ids containing "smo" come from the slide puzzle table; any other id must be a key of
		// PuzzleData, otherwise puzzleData is null and the later field reads throw.
		if(puzzleId.Contains("smo")){
			print ("SMO");
			puzzleData = (Hashtable)SlidePuzzleData.PUZZLE_DATA[puzzleId];
		} else {
			puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];
		}
		titleText.font = FontLocalizer.getFont (FontType.Special);
		titleText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		if(puzzleId.Contains("smo")){
			// Random.Range with ints excludes the upper bound, so slide puzzles get one of the
			// title keys Klotski1 to Klotski7, picked again each time the popup opens.
			titleText.text = Localizer.getString ("Klotski" + Random.Range (1, 8).ToString ());
		} else {
			titleText.text = Localizer.getString (puzzleId);
		}
				
		print(puzzleData.ToString());
		// Values are unboxed with direct casts, so the entry must store timeLimit and maxZold as
		// int and type as PuzzleType; a missing key or another type throws.
		int maxTime = (int)puzzleData["timeLimit"];
		
		maxTimeText.font = FontLocalizer.getFont (FontType.Special);
		maxTimeText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		maxTimeText.text = Clock.getTime (maxTime);
		
		int maxZold = (int)puzzleData["maxZold"];
		PuzzleType type = (PuzzleType)puzzleData["type"];
		
		// Timed puzzles measure their targets in seconds, every other type in moves.
		string textType = (type==PuzzleType.Timed) ? "sec" : "moves";		
		
		PuzzleInfoFrame bronzeFrame = frames[0];
		// The reward is maxZold scaled by the frame's multiplier and rounded: 40 with a multiplier
		// of 0.25 shows "+10". frames must hold at least three entries, in bronze, silver, gold
		// order.
		bronzeFrame.coinsText.text = "+" + Mathf.Round (maxZold*Configuration.BRONZE_COINS).ToString ();
		bronzeFrame.amountText.text = ">" + puzzleData["targetSilver"].ToString ();
		bronzeFrame.typeText.text = textType;
		
		PuzzleInfoFrame silverFrame = frames[1];
		silverFrame.coinsText.text = "+" + Mathf.Round (maxZold*Configuration.SILVER_COINS).ToString ();
		silverFrame.amountText.text = puzzleData["targetSilver"].ToString ();
		silverFrame.typeText.text = textType;
		
		PuzzleInfoFrame goldFrame = frames[2];
		goldFrame.coinsText.text = "+" + Mathf.Round (maxZold*Configuration.GOLD_COINS).ToString ();
		goldFrame.amountText.text = puzzleData["targetGold"].ToString ();
		goldFrame.typeText.text = textType;
			
		// Buttons are hit-tested against hudCam and their handlers are called by name on this
		// object, so renaming a handler breaks its button.
		InteractionUtils.addObject (closeButton, "onClosePressed", gameObject, hudCam);
		InteractionUtils.addObject (infoButton, "onInfoPressed", gameObject, hudCam);
		
		helpContent.font = FontLocalizer.getFont (FontType.Normal);
		helpContent.renderer.material = FontLocalizer.getFontColor (FontType.Normal, FontColor.White);
		if(puzzleId.Contains("smo")){
			// Every slide puzzle uses the help text stored under Klotski5.
			helpContent.text = Localizer.getString ((string)PuzzleData.PUZZLE_HELP_DATA["Klotski5"]);
		} else {
			helpContent.text = Localizer.getString ((string)PuzzleData.PUZZLE_HELP_DATA[puzzleId]);
		}
		
		noZoldText.gameObject.active = false;
		noZoldText.font = FontLocalizer.getFont (FontType.Special);
		noZoldText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		noZoldText.text = Localizer.getString ("noZoldText");
		
		tipText.gameObject.active = false;
		tipText.font = FontLocalizer.getFont (FontType.Special);
		tipText.renderer.material = FontLocalizer.getFontColor (FontType.Special, FontColor.White);
		tipText.text = Localizer.getString ("tip_noZoldText");
		
		// Outside play the popup opens on the help view with the frames hidden; in play, Start
		// sets the opposite view.
		if(!inGamePopup) {
			updateInfoButton(true);
			updateButtons();
		}
	}
	

	public void Start ()
	{
		// Deselects the info toggle so its state matches the frames-shown view that
		// updateInfoButton(false) sets.
		if ( inGamePopup ) {
			SelectableButton button = (SelectableButton) infoButton.GetComponent ("SelectableButton");
			button.select (false);
			updateInfoButton (false);
		}
	}

	public void updateButtons ()
	{
		// Default-unlocked puzzles are playable even if the saved lock flag is still set.
		bool isDefault = (bool)puzzleData["unlockedDefault"];
		
		
		if (Configuration.isPuzzleLocked (puzzleId)  && !isDefault) {
			buyButton.SetActiveRecursively(true);
			buyButton.active = true;
			
			playButton.SetActiveRecursively(false);
			playButton.active = false;

			// Swaps the touch registrations so that only the visible button answers taps.
			InteractionUtils.addObject (buyButton, "onBuyPressed", gameObject, hudCam);
			InteractionUtils.removeObject (playButton);
			
			int price = (int)puzzleData["price"];
			
			// When the player cannot pay, the details give way to the price, a no-coins message
			// and a tip. The buy button stays, and pressing it opens the store.
			if (Configuration.coins() < price){
				infoButton.SetActiveRecursively(false);
				infoButton.active = false;
				
				maxTimeText.gameObject.active = false;
				
				clockIcon.SetActiveRecursively(false);
				clockIcon.active = false;
				
				helpContent.gameObject.active = false;
				noZoldText.gameObject.active = true;
				tipText.gameObject.active = true;
				
				priceIcon.active = true;
				priceText.gameObject.active = true;
				priceText.text = price.ToString();
			}
				
		} else {

			// Unlocked path; a purchase also reaches it, which turns the buy button into play.
			buyButton.SetActiveRecursively(false);
			buyButton.active = false;
			
			playButton.active = true;
			playButton.SetActiveRecursively(true);
			InteractionUtils.addObject (playButton, "onPlayPressed", gameObject, hudCam);
			InteractionUtils.removeObject (buyButton);
		}
	}

	public void onClosePressed ()
	{
		// Ignored once play has started, because the play coroutine still runs on this object and
		// destroys it itself.
		if (!playPressed) {
			if (!inGamePopup){
				PopupManager.instance.clearMessages ();
			} else {
				PopupManager.instance.removeMessage (gameObject);
			}
			Destroy (gameObject);
		}
	}
	
	public void onInfoPressed ()
	{
		infoButton.audio.Play ();
		SelectableButton button = (SelectableButton) infoButton.GetComponent ("SelectableButton");
		// Toggles the selection and syncs the view: selected shows the help text and hides the
		// reward frames, unselected does the reverse.
		button.select (!button.isSelected ());
		
		updateInfoButton (button.isSelected ());
		
	}

	public void updateInfoButton (bool status)
	{
		// hide/show frames
		for ( int i = 0; i < frames.Length; i++ ) {
			PuzzleInfoFrame frame = frames[i];
			GameObject frameObject = frame.gameObject;
			frameObject.SetActiveRecursively(!status);
			frameObject.active = !status;
		}
		
		// hide/show help content label
		helpContent.gameObject.active = status;
	}
	
	public IEnumerator onPlayPressed ()
	{
		if (!playPressed) {
			playPressed = true;
			
			playButton.audio.Play ();
			// Waits for the screen to go black before the popup is removed and the scene loads.
			yield return StartCoroutine (BlackFader.instance.fadeIn ());
			// Destroy takes effect at the end of the frame, so the remaining lines still run in
			// this call.
			Destroy (gameObject);
			PopupManager.instance.clearMessages ();
			BackgroundSound.instance.stopMusic ();
			
			// Looked up for every id; slide puzzles then use the shared SlideMeOut scene and store
			// their id under the puzzleSelected preference key.
			string scene = (string)Scenes.PUZZLE_SCENES[puzzleId];
			
			if(puzzleId.Contains("smo")){
				scene = "SlideMeOut";
				PlayerPrefs.SetString("puzzleSelected",puzzleId);
			}

			Application.LoadLevel (scene);
		}
	}

	public void onBuyPressed (){
		buyButton.audio.Play ();
		
		int price = (int)puzzleData["price"];
		// Without enough coins the store opens. Otherwise the price is deducted (250 coins and a
		// price of 100 leave 150), the lock is cleared, the unlock is logged, play replaces buy
		// and the game starts at once.
		if(Configuration.coins() < price){
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showStorePopup();
		} else {
			Configuration.coins (Configuration.coins () - price);
			Configuration.isPuzzleLocked (puzzleId, false);
			puzzleUnlocked ();
			updateButtons ();
			StartCoroutine(onPlayPressed ());
			
		}
	}
	
	public void puzzleUnlocked ()
	{
		Dictionary<string, string> unlockedPuzzlesParameters = new Dictionary<string, string> ();
		unlockedPuzzlesParameters ["Puzzles"] = puzzleId;
		FlurryAnalytics.logEvent (FlurryEvents.UNLOCKED_PUZZLES, unlockedPuzzlesParameters, false);
	}

	/// <summary>
	/// Unregisters all four buttons, whether or not each was registered.
	/// </summary>
	public void OnDestroy ()
	{
		InteractionUtils.removeObject (closeButton);
		InteractionUtils.removeObject (infoButton);
		InteractionUtils.removeObject (playButton);
		InteractionUtils.removeObject (buyButton);
	}

}
