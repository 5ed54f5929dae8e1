/*
 * Runs the padlock puzzle: Start gives every wheel a random spin and reads the time limit, then
 * each frame Update raycasts clicks onto wheels and checks the clock. A click goes through
 * cylinderClick, which stops the wheel, tests the whole lock with isItSolved, and either releases
 * all stopped wheels on a miss or speeds the wheels up on a hit. The win flag serves both endings:
 * once set by solving or by time running out, Update ignores further input.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;


[System.Serializable]
public class PadlockMainScript : MonoBehaviour
{
	// Editor exposed definitions -------------------------------------------------------------------


	// Public/protected definitions -----------------------------------------------------------------

	public GameHudScript gameHudScript;

	public string puzzleId;

	public GameObject[] cylinders;

	public GameBackgroundEffect gameBackgroundScript;

	public AudioClip succsessSound;

	public GameObject backgroundSound;

	// Private definitions --------------------------------------------------------------------------


	private int ROTATION_SPEED = 250;

	private float ROTATION_MIN_SPEED = 150f;

	private float ROTATION_MAX_SPEED = 250f;

	private GameObject clickedObject;

	private Hashtable cylindersHash;

	private Hashtable cylindersHashScript;

	/// <summary>
	/// Grows by 0.1 per successful stop and returns to 0 on a miss; it feeds the speed factor
	/// stoppedCylinders + 1.
	/// </summary>
	private float stoppedCylinders;

	private bool win;

	private Clock clock;

	private bool puzzlePassed;

	private Hashtable puzzleData;

	private int timeLimit;


	// Initialization -------------------------------------------------------------------------------


	public PadlockMainScript() : base()
	{
		ROTATION_SPEED = 250;
		ROTATION_MIN_SPEED = 150f;
		ROTATION_MAX_SPEED = 250f;
		return;
	}

	// Interface defintitions -----------------------------------------------------------------------


	public virtual void Start()
	{
		cylindersHash = new Hashtable();
		cylindersHashScript = new Hashtable();
    	string cylinderName = null;
    	for (int i = 0; i < cylinders.Length; i++)
    	{
   			// Each wheel is renamed from its index so a clicked collider's name maps back to its
   			// behaviour in the tables.
   			cylinderName = RuntimeServices.op_Addition("cylinder_", i);
			cylinders[i].name = cylinderName;
   			cylindersHash[cylinderName] = cylinders[i];
   			cylindersHashScript[cylinderName] = cylinders[i].GetComponent("PadlockCylinderBehavior");
			object cylinderComponent = cylindersHashScript[cylinderName];
    		if (!(cylinderComponent is PadlockCylinderBehavior))
  			{
     			cylinderComponent = RuntimeServices.Coerce(cylinderComponent, typeof(PadlockCylinderBehavior));
			}
			PadlockCylinderBehavior behavior = ((PadlockCylinderBehavior)(cylinderComponent));
			// Random.Range(-1, 1) on ints yields -1 or 0, and Mathf.Sign turns these into -1 or 1,
			// so each wheel spins either way at 150 to 250 degrees per second; stoppedCylinders is
			// 0 here, so the factor is 1.
			behavior.initialSpeed = Mathf.Sign((float)Random.Range(-1, 1)) * Random.Range(ROTATION_MIN_SPEED, ROTATION_MAX_SPEED) * (stoppedCylinders + 1);
			behavior.speed = behavior.initialSpeed;
		}		
		object puzzleDataEntry = PuzzleData.PUZZLE_DATA[puzzleId];
		if (!(puzzleDataEntry is Hashtable))
		{
			puzzleDataEntry = RuntimeServices.Coerce(puzzleDataEntry, typeof(Hashtable));
		}
		puzzleData = ((Hashtable)(puzzleDataEntry));
		timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
		gameHudScript.setPuzzleId(puzzleId);
		gameBackgroundScript.setPuzzleId(puzzleId);
		clock = (Clock)gameHudScript.gameObject.GetComponent("Clock");
		StartCoroutine(BlackFader.instance.fadeOut());
	}

	public virtual void Update()
	{
		if (!win)
		{
			if (!(CursorUtils.ray() == null))
			{
				if (CursorUtils.hitState() == HitState.Down  && !PopupManager.isPopupActive())
				{
					RaycastHit hitInfo = new RaycastHit();
					if (Physics.Raycast((Ray)CursorUtils.ray(), out hitInfo, 10) && hitInfo.collider)
					{
						if (CursorUtils.hitState() == HitState.Down)
						{
							clickedObject = hitInfo.collider.gameObject;
							cylinderClick();
						}
					}
				}
			}
			// Running out of time also sets win, which stops later clicks and time checks.
			if (timeLimit - clock.getSeconds() <= 0)
			{
				win = true;
				showEndGamePopup(EndGamePopupType.TimeFail, 0);
			}
		}
	}

	// Core methods ----------------------=====================--------------------------------------


	public virtual void cylinderClick()
	{
		object clickedComponent = cylindersHashScript[clickedObject.name];
		if (!(clickedComponent is PadlockCylinderBehavior))
		{
			clickedComponent = RuntimeServices.Coerce(clickedComponent, typeof(PadlockCylinderBehavior));
		}
		PadlockCylinderBehavior behavior = ((PadlockCylinderBehavior)(clickedComponent));
		if (behavior && !behavior.possitioned)
		{
			bool missed = behavior.StopRotating();
			// isItSolved runs first and clears clicked on every unpositioned wheel, the missed one
			// included, so they spin again; the loop below then catches wheels that had been
			// positioned.
			if (!isItSolved())
			{
				if (missed)
				{
					// On a miss every earlier stopped wheel is released and unpositioned, so the
					// player starts over.
					for (int i = 0; i < cylinders.Length; i++)
					{
						object cylinderComponent = cylindersHashScript[cylinders[i].name];
						if (!(cylinderComponent is PadlockCylinderBehavior))
						{
							cylinderComponent = RuntimeServices.Coerce(cylinderComponent, typeof(PadlockCylinderBehavior));
						}
						behavior = ((PadlockCylinderBehavior)(cylinderComponent));
						if (behavior.clicked)
						{
							behavior.clicked = false;
							behavior.possitioned = false;
						}
					}
					stoppedCylinders = 0;
				}
				else
				{
					// Example: after two successful stops the counter is 0.2, giving a factor of
					// 1.2.
					stoppedCylinders = stoppedCylinders + 0.1f;
				}
				updateCylindersSpeed(stoppedCylinders);
			}
			else
			{
				//puzzle finish
				finishPuzzle();
			}
		}
	}


	/// <summary>
	/// A positive argument multiplies each current speed by stoppedCylinders + 1, so boosts
	/// compound: 200 becomes 220 after the first hit and 264 after the second. Zero, passed after a
	/// miss, restores every initialSpeed; the argument is only tested for sign.
	/// </summary>
	public virtual void updateCylindersSpeed(float speed)
	{
		PadlockCylinderBehavior behavior = null;
		for (int i = 0; i < cylinders.Length; i++)
		{
			object cylinderComponent = cylindersHashScript[cylinders[i].name];
			if (!(cylinderComponent is PadlockCylinderBehavior))
			{
				cylinderComponent = RuntimeServices.Coerce(cylinderComponent, typeof(PadlockCylinderBehavior));
			}
			behavior = ((PadlockCylinderBehavior)(cylinderComponent));
			if (speed > 0)
			{
				behavior.speed = behavior.speed * (stoppedCylinders + 1);
			}
			else
			{
				behavior.speed = behavior.initialSpeed;
			}
		}
	}


	/// <summary>
	/// Besides checking, this releases every unpositioned wheel and plays the success sound once
	/// the puzzle is solved.
	/// </summary>
	public virtual bool isItSolved()
	{
		PadlockCylinderBehavior behavior = null;
		int i;
		bool solved = true;
		i = 0;
		while (i < cylinders.Length)
		{
			object cylinderComponent = cylindersHashScript[cylinders[i].name];
			if (!(cylinderComponent is PadlockCylinderBehavior))
			{
				cylinderComponent = RuntimeServices.Coerce(cylinderComponent, typeof(PadlockCylinderBehavior));
			}
			behavior = ((PadlockCylinderBehavior)(cylinderComponent));
			if (!behavior.possitioned)
			{
				solved = false;
				behavior.clicked = solved;
			}
			i++;
		}
		if (solved)
			audio.PlayOneShot(succsessSound, Mathf.Min(AudioListener.volume, audio.volume));
		return solved;
	}

	/// <summary>
	/// Sets win first so Update stops reacting, then reports elapsed seconds as the result.
	/// </summary>
	public virtual void finishPuzzle()
	{
		win = true;
		showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
	}

	// Update methods =============================================================================


	// Collision methods ==========================------------=================================


	// Event methods ==========================------------=================================


	// Display/Draw related methods ===================------------==========================


	// Misc. methods ==========================------------=================================

	private void showEndGamePopup(EndGamePopupType type, int result)
	{
		// Serves both the win and time-out endings: silences this and the background audio, pauses
		// the clock and marks the puzzle passed before PopupManager shows the popup on the HUD
		// camera.
		audio.Stop();
		clock.pauseClock();
		gameHudScript.setPuzzlePassed(true);
		puzzlePassed = true;
		backgroundSound.audio.Stop();
		PopupManager.instance.hudCam = Utils.getCamera("HudCam");
		PopupManager.instance.showEndGamePopup(puzzleId, type, result);
	}
}
