/*
 * Runs an in-game pause popup with actions for going back to the menu, replaying, help, sound and
 * resume. The pressed flag blocks a second action once one has started. Only the help path clears
 * that flag, after three seconds, because the other actions load a scene or destroy the popup. The
 * sound toggle writes the stored setting, sets the global listener volume to 1 or 0, and swaps the
 * on/off icons.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PauseMenu : MonoBehaviour {
	public string puzzleId;
	public AudioSource buttonSound;
	public GameObject SoundOn;
	public GameObject SoundOff;
	public bool isPaused;
	public GameObject InfoMenu;
	private bool pressed;

	public virtual void Start () {
		isPaused = true;
		pressed = false;
		// Applies the stored sound setting as soon as the menu opens, so volume and icons agree.
		AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
		updateSoundIcons();
	}

	private void updateSoundIcons () {
		if(Configuration.soundIsOn()) {
			SoundOn.active = true;
			SoundOff.active = false;
		} else {
			SoundOn.active = false;
			SoundOff.active = true;
		}
	}

	private IEnumerator enableClicking () {
		yield return new WaitForSeconds(3);
		pressed = false;
	}

	public virtual void onBackToMenuPressed () {
		if(pressed == false) {
			buttonSound.Play();
			pressed = true;
			Application.LoadLevel(Scenes.NEW_PUZZLES_MENU);
		}
	}

	public virtual void onReplayPressed () {
		if(pressed == false) {
			buttonSound.Play();
			pressed = true;
			// Reloads the scene that is running now, restarting the puzzle.
			Application.LoadLevel(Application.loadedLevelName);
		}
	}

	public virtual void onHelpPressed () {
		if(pressed == false) {
			buttonSound.Play();
			pressed = true;
			// The help popup is given this puzzle's id before Init, then parented to the menu at
			// its position, and its canvas overrides sorting so it draws on its own order.
			GameObject popup = (GameObject)Instantiate(InfoMenu);
			PuzzlePreviewPopup previewPopupScript = popup.GetComponent<PuzzlePreviewPopup>();
			previewPopupScript.puzzleId=puzzleId;
			previewPopupScript.Init();
			popup.transform.SetParent(gameObject.transform);
			popup.transform.position=new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, gameObject.transform.position.z);
			popup.transform.localScale=new Vector3(1, 1, 1);
			popup.GetComponent<Canvas>().overrideSorting=true;
			StartCoroutine(enableClicking());
		}
	}

	/// <summary>
	/// Not guarded by pressed, so sound can be toggled at any time.
	/// </summary>
	public virtual void onSoundPressed () {
		buttonSound.Play();
		Configuration.soundIsOn(!Configuration.soundIsOn());
		AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
		updateSoundIcons();
	}

	public virtual void onResumePressed () {
		if(pressed == false) {
			buttonSound.Play();
			pressed = true;
			isPaused = false;
			Destroy(gameObject);
		}
	}

	public virtual void Main () {
	}
}
