/*
 * Pause menu with resume, replay, main-menu and puzzle-info buttons, all registered against the
 * HUD camera. Once a scene change begins, the pressed flag stops every button from acting. Replay
 * and main menu wait for the fade, drop all popups and then load a scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PausePopupScript : MonoBehaviour 
{
	public string puzzleId;
	public GameObject resumeBtn;
	public GameObject replayBtn;
	public GameObject mainMenuBtn;
	public GameObject puzzleInfoBtn;
	/// <summary>
	/// Set to true when a scene load starts and never reset, so every handler is blocked from then
	/// on.
	/// </summary>
	private bool pressed;
	GameObject msgWindow;
	
	public void Awake()
	{
		InteractionUtils.addObject(resumeBtn, "onResumePressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(replayBtn, "onReplayPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(mainMenuBtn, "onMainMenuPressed", gameObject, Utils.getCamera("HudCam"));
		InteractionUtils.addObject(puzzleInfoBtn, "onPuzzleInfoPressed", gameObject, Utils.getCamera("HudCam"));
	}

	void onPuzzleInfoPressed()
	{
		if(!pressed)
		{
			PopupManager.instance.hudCam = Utils.getCamera("HudCam");
			PopupManager.instance.showPuzzleInfoPopup(puzzleId,true,false);
		}
	}
	
	void onResumePressed()
	{
		if(!pressed)
		{
			resumeBtn.audio.Play();
			// Resuming just closes every popup, this one included, through the manager.
			PopupManager.instance.clearMessages();
		}
	}
	
	IEnumerator onReplayPressed()
	{
		if(!pressed)
		{
			replayBtn.audio.Play();
			pressed = true;
			// Waits for the fader coroutine to complete before tearing down the popup and
			// reloading.
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			Destroy(gameObject);
			PopupManager.instance.clearMessages();
			var scene = (string)Scenes.PUZZLE_SCENES[puzzleId];
			// Reloads the currently loaded scene to restart the puzzle.
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
	
	void onMainMenuPressed()
	{
		if(!pressed)
		{
			mainMenuBtn.audio.Play();
			StartCoroutine(yesMenuCallback());
		}
	}
	
	IEnumerator yesMenuCallback()
	{
		if(!pressed)
		{
			pressed = true;
			yield return StartCoroutine(BlackFader.instance.fadeIn());
			Destroy(gameObject);
			PopupManager.instance.clearMessages();
			Application.LoadLevel(Scenes.NEW_PUZZLES_MENU);
		}
	}
	
	public void OnDestroy()
	{
		InteractionUtils.removeObject(resumeBtn);
		InteractionUtils.removeObject(replayBtn);
		InteractionUtils.removeObject(mainMenuBtn);
		InteractionUtils.removeObject(puzzleInfoBtn);
	}
}
