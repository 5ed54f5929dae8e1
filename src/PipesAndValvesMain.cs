/*
 * Runs a valve puzzle: Start scrambles each valve's z rotation in 60-degree steps and reads the
 * time limit, and Update turns a clicked valve a further 60 degrees with an iTween tween. When a
 * tween finishes, valveRotationComplete clears the clicked object and checkForWin tests every
 * valve, showing the end popup on success; Update shows a time-out popup once the clock passes the
 * limit. clickOnUI blocks valve clicks from a press that began while a popup was open until that
 * press is released.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class PipesAndValvesMain : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------
	public GameBackgroundEffect gameBackgroundScript;

	public GameHudScript gameHudScript;

	public string puzzleId;

	public GameObject[] valves;

	public AudioClip soundTurnValve;

	// Private definitions --------------------------------------------------------------------------
	private int ANGLE = 60;

	private Clock clock;

	private Hashtable puzzleData;

	private int timeLimit;

	private bool puzzlePassed;

	private bool clickOnUI;

	private GameObject clickedObject;


	// Initialization -------------------------------------------------------------------------------


	public PipesAndValvesMain() : base()
	{
		ANGLE = 60;
	}

	// Interface defintitions -----------------------------------------------------------------------


	public virtual void Start()
	{
		StartCoroutine(BlackFader.instance.fadeOut());
		object puzzleDataEntry = PuzzleData.PUZZLE_DATA[puzzleId];
		if (!(puzzleDataEntry is Hashtable))
		{
			puzzleDataEntry = RuntimeServices.Coerce(puzzleDataEntry, typeof(Hashtable));
		}
		puzzleData = ((Hashtable)(puzzleDataEntry));
		timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		gameBackgroundScript.setPuzzleId(puzzleId);
		gameHudScript.setPuzzleId(puzzleId);
		clock = (Clock)gameHudScript.gameObject.GetComponent("Clock");
		Vector3 rotValue = new Vector3();
		for (int i = 0; i < valves.Length; i++)
		{
			rotValue = valves[i].transform.rotation.eulerAngles;
			// Random.Range(0, 6) on ints gives 0 to 5, so each valve is offset by 0, 60, and so on
			// up to 300 degrees.
			rotValue = new Vector3(rotValue.x, rotValue.y, rotValue.z + (ANGLE * Random.Range(0, 360 / ANGLE)));
			Quaternion valveRotation = valves[i].transform.rotation;
			valveRotation.eulerAngles = rotValue;
			valves[i].transform.rotation = valveRotation;
			print(i + " rotation: " + rotValue);
		}
	}


	public virtual void Update()
	{
		if (!PopupManager.isPopupActive() && !puzzlePassed && timeLimit - clock.getSeconds() <= 0)
		{
			showEndGamePopup(EndGamePopupType.TimeFail, 0);
		}
		if (!PopupManager.isPopupActive() && !puzzlePassed)
		{
			if (CursorUtils.hitState() == HitState.Down && !clickOnUI)
			{
				RaycastHit hitInfo = new RaycastHit();
				if (Physics.Raycast((Ray)CursorUtils.ray(), out hitInfo, 100) && hitInfo.collider)
				{
					// The same object is ignored while its turn runs; clickedObject is cleared
					// only when the tween completes.
					if (clickedObject && clickedObject == hitInfo.collider.gameObject)
					{
						return;
					}
					clickedObject = hitInfo.collider.gameObject;
					// An iTween component still on the object means a tween is attached, so no
					// second turn starts.
					if (clickedObject.GetComponent("iTween") != null)
					{
						return;
					}
					valveRotate();
				}
			}
			else
			{
				if (CursorUtils.hitState() == HitState.Up && clickOnUI)
				{
					clickOnUI = false;
				}
			}
		}
		else
		{
			if (CursorUtils.hitState() == HitState.Down)
			{
				clickOnUI = true;
			}
			else
			{
				if (CursorUtils.hitState() == HitState.Up)
				{
					clickOnUI = false;
				}
			}
		}
	}

	// Core methods ----------------------=====================--------------------------------------


	// Update methods =============================================================================


	// Collision methods ==========================------------=================================


	// Event methods ==========================------------=================================

	private void valveRotate()
	{
		Vector3 oldRotation = clickedObject.transform.eulerAngles;
		audio.PlayOneShot(soundTurnValve, Mathf.Min(AudioListener.volume, audio.volume));
		iTween.RotateTo(clickedObject, new Hashtable
		{
			{
				"rotation",
				new Vector3(oldRotation.x, oldRotation.y, oldRotation.z - ANGLE)
			},
			{
				"time",
				0.3f
			},
			{
				"easetype",
				"easeInOutQuad"
			},
			{
				"oncomplete",
				"valveRotationComplete"
			},
			{
				"oncompletetarget",
				gameObject
			}
		});
	}

	/// <summary>
	/// Called by iTween through the oncompletetarget set in valveRotate, after the 0.3 second turn.
	/// </summary>
	private void valveRotationComplete()
	{
		clickedObject = null;
		if (checkForWin())
		{
			showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
		}
	}

	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================

	private bool checkForWin()
	{
		Vector3 currentValveRotation = new Vector3();
		for (int i = 0; i < valves.Length; i++)
		{
			currentValveRotation = valves[i].transform.rotation.eulerAngles;
			// Rounding first absorbs float drift: 359.6 rounds to 360 and becomes 0.
			currentValveRotation.z = Mathf.RoundToInt(currentValveRotation.z) % 360;
			if (Mathf.RoundToInt(currentValveRotation.z) != 0 && i != 2)
			{
				return false;
			}
			// Valve 2 alone also counts as correct at 180 degrees; every other valve must be at 0.
			if (i == 2 && Mathf.RoundToInt(currentValveRotation.z) != 0 && Mathf.RoundToInt(currentValveRotation.z) != 180)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Pauses the clock and sets puzzlePassed, which also stops Update's time check and valve
	/// clicks.
	/// </summary>
	private void showEndGamePopup(EndGamePopupType type, int result)
	{
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(puzzleId, type, result);
	}
}
