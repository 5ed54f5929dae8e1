/*
 * Runs a hidden-object round in which the player must click a shuffled list of items in order,
 * each shown in turn as a thumbnail, before a time limit read from puzzle data runs out. Start
 * shuffles items, caches each item's HiddenObjectsObjectScript, loads timeLimit for puzzleId and
 * finds the HUD Clock. LateUpdate turns a press-then-release on a collider into clickOnObject. A
 * correct item fades out, and iTween then calls destroyObject, which advances the count and fades
 * the thumbnail over to the next item. canClick stays false from release until wrongObject or
 * destroyObject sets it again, and both win and time-out end in showEndGamePopup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HiddenObjectsMainScript : MonoBehaviour
{
	/// <summary>
	/// Correct finds needed to end the round; items needs at least this many entries, since
	/// items[foundObjects] and itemsScripts[foundObjects] are indexed up to OBJECTS_TO_WIN - 1.
	/// </summary>
	private int OBJECTS_TO_WIN;

	public GameObject[] items;

	public HiddenObjectsObjectScript[] itemsScripts;

	public Camera thumbsCam;

	public GameObject thumb;

	public GameObject pEmitter;

	public List<GameObject> boundsPoints;

	public GameObject scene;

	public GameHudScript gameHudScript;

	public string puzzleId;

	public GameObject backgroundSound;

	public AudioClip foundObject;

	public AudioClip foundWrongObject;

	public TextMesh countFoundObjects;

	public bool puzzlePassed;

	private Vector3 curCamPos;

	private Vector3 oldCamPos;

	private int foundObjects;

	private GameObject clickedObject;

	private GameObject cam;

	private bool canClick;

	private Clock clock;

	private Hashtable puzzleData;

	private int timeLimit;

	private bool win;

	public HiddenObjectsMainScript()
	{
		OBJECTS_TO_WIN = 8;
		canClick = true;
	}

	public virtual void Start()
	{
		thumbsCam.ResetAspect();
		// The shuffle sets the order in which items must be found; itemsScripts is built after it
		// so its indices match items.
		items = (GameObject[])Utils.randomizeArray(new UnityScript.Lang.Array(items)).ToBuiltin(typeof(GameObject));
		puzzlePassed = false;
		int i = 0;
		itemsScripts = new HiddenObjectsObjectScript[items.Length];
		i = 0;
		while (i < items.Length)
		{
			itemsScripts[i] = (HiddenObjectsObjectScript)items[i].GetComponent("HiddenObjectsObjectScript");
			i++;
		}
		thumb.renderer.material.mainTexture = itemsScripts[0].objectThumb;
		cam = Camera.mainCamera.gameObject;
		object data = PuzzleData.PUZZLE_DATA[puzzleId];
		if (!(data is Hashtable))
		{
			data = RuntimeServices.Coerce(data, typeof(Hashtable));
		}
		puzzleData = (Hashtable)data;
		print(RuntimeServices.op_Addition("puzzleId: ", puzzleId));
		print(RuntimeServices.op_Addition("PUZZLE_DATA: ", PuzzleData.PUZZLE_DATA[puzzleId]));
		print(RuntimeServices.op_Addition("puzzleData: ", puzzleData));
		timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		gameHudScript.setPuzzleId(puzzleId);
		clock = (Clock)gameHudScript.gameObject.GetComponent("Clock");
		StartCoroutine(BlackFader.instance.fadeOut());
	}

	public virtual void LateUpdate()
	{
		if (!win && !PopupManager.isPopupActive())
		{
			if (!RuntimeServices.EqualityOperator(CursorUtils.ray(), null))
			{
				RaycastHit hitInfo = default(RaycastHit);
				// A press on a collider only records it; the click is resolved on release in the
				// else branch, which runs only in frames where CursorUtils.ray() returns null.
				if (Physics.Raycast((Ray)CursorUtils.ray(), out hitInfo) && hitInfo.collider && canClick && CursorUtils.hitState() == HitState.Down)
				{
					clickedObject = hitInfo.collider.gameObject;
				}
			}
			else if (CursorUtils.hitState() == HitState.Up && clickedObject)
			{
				canClick = false;
				clickOnObject();
				clickedObject = null;
			}
			// Elapsed clock seconds reaching timeLimit ends the round as TimeFail with result 0;
			// setting win stops this branch and click handling.
			if (timeLimit - clock.getSeconds() <= 0)
			{
				win = true;
				showEndGamePopup(EndGamePopupType.TimeFail, 0);
			}
		}
	}

	private void clickOnObject()
	{
		// Only the item at index foundObjects counts; e.g. after 3 finds only items[3] is right,
		// and any other collider plays the wrong sound.
		if (clickedObject == items[foundObjects])
		{
			rightObject();
		}
		else
		{
			wrongObject();
		}
	}

	private void wrongObject()
	{
		audio.PlayOneShot(foundWrongObject, Mathf.Min(AudioListener.volume, audio.volume));
		canClick = true;
	}

	private void rightObject()
	{
		audio.PlayOneShot(foundObject, Mathf.Min(AudioListener.volume, audio.volume));
		// Puts the particle emitter at the item's position, offset by -1 on Z, before emitting.
		pEmitter.transform.position = new Vector3(clickedObject.transform.position.x, clickedObject.transform.position.y, clickedObject.transform.position.z - 1f);
		pEmitter.particleEmitter.Emit();
		Hashtable tweenArgs = new Boo.Lang.Hash();
		tweenArgs.Add("a", 0);
		tweenArgs.Add("time", 1);
		// Once the one-second alpha fade of the item ends, iTween calls destroyObject by name on
		// this GameObject; canClick stays false until then.
		tweenArgs.Add("oncomplete", "destroyObject");
		tweenArgs.Add("oncompletetarget", this.gameObject);
		iTween.ColorTo(clickedObject, tweenArgs);
	}

	private void destroyObject()
	{
		foundObjects++;
		clickedObject = null;
		canClick = true;
		checkForWin();
		if (!win)
		{
			changeThumb();
		}
	}

	private void changeThumb()
	{
		Hashtable tweenArgs = new Boo.Lang.Hash();
		tweenArgs.Add("a", 0);
		tweenArgs.Add("time", 1);
		tweenArgs.Add("oncomplete", win ? string.Empty : "changeThumbTexture");
		tweenArgs.Add("oncompletetarget", this.gameObject);
		iTween.ColorTo(thumb, tweenArgs);
	}

	private void changeThumbTexture()
	{
		thumb.renderer.material.mainTexture = itemsScripts[foundObjects].objectThumb;
		// Shows the position of the item now sought rather than the number found; with
		// foundObjects 2 the text reads "3 / 8".
		countFoundObjects.text = "" + (foundObjects + 1) + " / " + OBJECTS_TO_WIN;
		showThumb();
	}

	private void showThumb()
	{
		Hashtable tweenArgs = new Boo.Lang.Hash();
		tweenArgs.Add("a", 1);
		tweenArgs.Add("time", 1);
		iTween.ColorTo(thumb, tweenArgs);
	}

	private void checkForWin()
	{
		if (foundObjects == OBJECTS_TO_WIN)
		{
			win = true;
			canClick = false;
			onEndAnimationStoped();
		}
	}

	public virtual void onEndAnimationStoped()
	{
		win = true;
		showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
	}

	private void showEndGamePopup(EndGamePopupType type, int result)
	{
		// Both outcomes pause the clock and mark the puzzle passed before the popup opens.
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		if (backgroundSound != null)
		{
			backgroundSound.audio.Stop();
		}
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(puzzleId, type, result);
	}

	public virtual void Main()
	{
	}
}
