using UnityEngine;

[System.Serializable]
public class MainMenuScript : MonoBehaviour {
	
	public GameObject playButtonTriangle;
	public TextMesh playButtonLabel;
	public TextMesh getMoreButtonLabel;
	public TextMesh newsButtonLabel;
	public TextMesh leaderboardButtonLabel;
	
	public string exitPopupMessage = "Do you really want to quit?";
	private bool isExitPopupActive = false;

	public void Awake () {
		
		StartCoroutine(BlackFader.instance.fadeOut());
		BackgroundSound.instance.startMusic();
		
		// get font type
		playButtonLabel.font = FontLocalizer.getFont(FontType.Special);
		// get font color
		playButtonLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		//get string
		playButtonLabel.text = Localizer.getString("mainMenu_playButton"); 
		// posizione triangolo menu
		var newPos = playButtonTriangle.transform.position;
		// Puts the triangle's position half its width left of the label's left edge: a label min.x
		// of 1.0 and a triangle extents.x of 0.25 give x = 0.75.
		newPos.x = playButtonLabel.renderer.bounds.min.x - playButtonTriangle.renderer.bounds.extents.x;
		playButtonTriangle.transform.position = newPos;
		// One step later in the render queue makes the triangle draw after the label.
		playButtonTriangle.renderer.material.renderQueue = playButtonLabel.renderer.material.renderQueue + 1;
		//------
		
		// get font type
		getMoreButtonLabel.font = FontLocalizer.getFont(FontType.Special);
		// get font color
		getMoreButtonLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		//get string
		getMoreButtonLabel.text = Localizer.getString("mainMenu_getMoreButton"); 
		//-------
		
		
		// get font type
		newsButtonLabel.font = FontLocalizer.getFont(FontType.Special);
		// get font color
		newsButtonLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		//get string
		newsButtonLabel.text = Localizer.getString("mainMenu_newsButton"); 
		
		
		// get font type
		leaderboardButtonLabel.font = FontLocalizer.getFont(FontType.Special);
		// get font color
		leaderboardButtonLabel.renderer.material = FontLocalizer.getFontColor(FontType.Special, FontColor.White);
		//get string
		leaderboardButtonLabel.text = Localizer.getString("mainMenu_leaderboards"); 
		
		exitPopupMessage = Localizer.getString("ExitMessage");

	}
	
	public void Start ()
	{
		//CHECK AD: no ads removed, not first launch session, first app ad showed
		if(!HeyzapOperations.instance.DID_SHOW_FIRST_AD && !Configuration.adsRemoved() && (Configuration.appLaunchCounter() > 1)){
			Heyzap.HZInterstitialAd.Show();
			HeyzapOperations.instance.DID_SHOW_FIRST_AD = true;
		}
		
	}

	public void Update() {
		
		// Escape is ignored while the exit confirmation is open; the popup's own callbacks close
		// it.
		if(Input.GetKeyDown(KeyCode.Escape) && !isExitPopupActive && !PopupManager.isPopupActive()){
			
			isExitPopupActive = true;
			PopupManager.instance.showYesNoMessage(exitPopupMessage, "yesMenuCallback", "noMenuCallback", gameObject, false);
		
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isExitPopupActive && PopupManager.isPopupActive()){
			PopupManager.instance.clearMessages();
		}
	}
	
	public void yesMenuCallback ()
	{
		Application.Quit();
	}
	
	public void noMenuCallback ()
	{
		PopupManager.instance.clearMessages();
		// The flag is reset here, so Escape can open the confirmation again.
		isExitPopupActive = false;
	}
	

}
