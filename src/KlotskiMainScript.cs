using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

/// <summary>
/// Drives one Klotski round: the player drags the blocks of the scene (KlotskiCubeScript) over the
/// board; a block that collides goes back to where it was picked up, and the latch block entering
/// the exit (KlotskiExitCollider) ends the round.
/// </summary>
[Serializable]
public class KlotskiMainScript : MonoBehaviour
{
	public GameBackgroundEffect gameBackgroundScript;
	public GameHudScript gameHudScript;
	public string puzzleId;
	public GameObject background;
	public AudioClip movingCube;
	/// <summary>
	/// Set by a block's OnCollisionEnter; the held block is sent back on the next Update.
	/// </summary>
	public bool collided;
	private Clock clock;
	private Hashtable puzzleData;
	private int timeLimit;
	private bool puzzlePassed;
	private GameObject draggedObject;
	private KlotskiCubeScript draggedObjectScript;
	private Vector3 dragOffset;

	public virtual void Start()
	{
		StartCoroutine(BlackFader.instance.fadeOut());
		puzzleData = (Hashtable)RuntimeServices.Coerce(PuzzleData.PUZZLE_DATA[puzzleId], typeof(Hashtable));
		timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		gameBackgroundScript.setPuzzleId(puzzleId);
		gameHudScript.setPuzzleId(puzzleId);
		clock = (Clock)gameHudScript.gameObject.GetComponent(typeof(Clock));
	}

	public virtual void Update()
	{
		if (!PopupManager.isPopupActive() && !puzzlePassed && timeLimit - clock.getSeconds() <= 0)
		{
			showEndGamePopup(EndGamePopupType.TimeFail, 0);
		}
		if (PopupManager.isPopupActive() || puzzlePassed)
		{
			return;
		}
		if (collided)
		{
			// The held block goes back to the place it was picked up from.
			if (draggedObject != null)
			{
				draggedObject.transform.position = draggedObjectScript.prevPosition;
			}
			endDrag();
		}
		else if (CursorUtils.hitState() == HitState.Down && draggedObject == null)
		{
			RaycastHit hit;
			if (Physics.Raycast((Ray)CursorUtils.ray(), out hit, 30) && hit.collider.GetComponent(typeof(KlotskiCubeScript)) != null)
			{
				draggedObject = hit.collider.gameObject;
				draggedObjectScript = (KlotskiCubeScript)draggedObject.GetComponent(typeof(KlotskiCubeScript));
				draggedObjectScript.prevPosition = draggedObject.transform.position;
				// Keeps the offset between finger and block, so the block does not jump under the
				// finger.
				dragOffset = draggedObject.transform.position - CursorUtils.cursorPosition3D(background);
			}
		}
		else if (CursorUtils.hitState() == HitState.DownNoChange && draggedObject != null)
		{
			Vector3 position = CursorUtils.cursorPosition3D(background) + dragOffset;
			draggedObject.transform.position = new Vector3(position.x, position.y, draggedObject.transform.position.z);
		}
		else if (CursorUtils.hitState() == HitState.Up && draggedObject != null)
		{
			endDrag();
		}
	}

	private void endDrag()
	{
		if (draggedObject != null)
		{
			audio.PlayOneShot(movingCube, Mathf.Min(AudioListener.volume, audio.volume));
		}
		draggedObject = null;
		collided = false;
	}

	/// <summary>
	/// Coroutine, started by the exit collider: stops the clock and input at once and shows the
	/// win popup after 0.5 s.
	/// </summary>
	public virtual IEnumerator onEndPuzzle()
	{
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		yield return new WaitForSeconds(0.5f);
		showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
	}

	private void showEndGamePopup(EndGamePopupType type, int result)
	{
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(puzzleId, type, result);
	}
}
