/*
 * Runs one ball-drop puzzle: it loads the time limit from the shared puzzle table, watches the HUD
 * clock, and turns exit events into a win popup, a time-out popup or a faded reset. The exit
 * collider calls winPuzzle or failPuzzle, and the release trigger calls pauseClock and
 * addBallToRunwayList when a ball starts rolling. The win flag also works as a game-over latch, so
 * after either popup neither the timer check nor a second win fires. Start must run before the
 * others, since it fetches the clock they use.
 */
using System.Collections;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class BallDropMainScript : MonoBehaviour
{
	/// <summary>
	/// Shared drag constants read by other scripts; BALL_DRAG_DEFAULT is left at 0 here.
	/// </summary>
	[System.NonSerialized]public static float BALL_ANGULAR_DRAG = 10;
	[System.NonSerialized]public static float BALL_DRAG = 10;
	[System.NonSerialized]public static float BALL_ANGULAR_DRAG_DEFAULT = 0.5f;
	[System.NonSerialized]public static float BALL_DRAG_DEFAULT;


	public GameHudScript gameHudScript;
	public string puzzleId;
	public BallDropPuzzleScript puzzleScript;
	
	public bool  win;
	public bool  greyBallReleased;
	public bool  canClick = true;
	public bool  pauseClockForawhile = true;
	
  	public GameBackgroundEffect gameBackgroundScript;
	
	//This script manages clock and level logic. 
	private Clock clock;
	private bool  puzzlePassed;
	private Hashtable puzzleData;
	private int timeLimit;
	private bool  restartingPuzzle;

	// Use this for initialization
	public virtual void Start()
	{
		StartCoroutine_Auto(BlackFader.instance.fadeOut());
	    // The entry must hold a boxed int under timeLimit, or the cast throws.
	    puzzleData =  (Hashtable) PuzzleData.PUZZLE_DATA[puzzleId];
 		
      	timeLimit = (int) puzzleData["timeLimit"];
      
      	gameHudScript.setPuzzleId(puzzleId);
      	gameBackgroundScript.setPuzzleId(puzzleId);
      
		clock = (Clock) gameHudScript.gameObject.GetComponent("Clock");
	}
  
  	public virtual void pauseClock()
    {
    	clock.pauseClock();
    	gameHudScript.setPuzzlePassed(true);
      	puzzlePassed = true;
  	}
 
 
 	public virtual void Update()
	{
        // The time-out is checked only while no popup is open; e.g. a limit of 60 with the clock
        // at 60 gives 0 and ends the game.
        if (!win && ! PopupManager.isPopupActive() && timeLimit - clock.getSeconds() <= 0)
		{
        	win = true;
        	showEndGamePopup(EndGamePopupType.TimeFail, 0);
        }
   	}
  
 	public virtual void addBallToRunwayList(GameObject ball)
	{
    	// Keyed by object name, so two balls with the same name share one entry.
    	puzzleScript.ballsOnRunway[ball.name] = ball;
    }
 
 	public virtual void winPuzzle()
	{	
		if(win == false)
		{
			win = true;
			showEndGamePopup(EndGamePopupType.Win, clock.getSeconds() );
		}
    }
  
 	public virtual void failPuzzle()
	{
		// Stops several failing balls during one reset from starting overlapping reset coroutines.
		if(restartingPuzzle == false)
		{
			restartingPuzzle = true;
			StartCoroutine_Auto(resetPuzzle() );
		}
  	}
  	
  	private IEnumerator  resetPuzzle()
  	{
		yield return StartCoroutine_Auto(BlackFader.instance.fadeIn());
		
		//Only when a puzzle script with rows is defined
		if(puzzleScript && puzzleScript.rowsInitPosition.Length > 0)
  		{
		  	//Set rows to original position
	    	{
	    		Vector3[] rowPositions = puzzleScript.rowsInitPosition;
	    		GameObject[] rows = puzzleScript.rows;
	    		// Positions are matched by index, so rowsInitPosition needs at least as many
	    		// entries as rows.
	    		for(int i = 0; i < rows.Length; ++i)
	    		{
					GameObject row = rows[i];
					row.transform.position = rowPositions[i];
				}
	    	}
			
			//Set balls onpath to original position
	    	{
	    		Vector3[] greyBallPositions = puzzleScript.grayBallsInitPos;
	    		GameObject[] greyBalls = puzzleScript.greyBalls;
	    		for(int i = 0; i < greyBalls.Length; ++i)
	    		{
					GameObject greyBall = greyBalls[i];
					greyBall.renderer.enabled = true;
					greyBall.transform.position = greyBallPositions[i];
					greyBall.rigidbody.constraints = RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionZ|RigidbodyConstraints.FreezeRotationX;
					greyBall.renderer.rigidbody.useGravity = true;
				}
	    	}
	    	
	    	//The gold ball
			GameObject ball = puzzleScript.goldBall;
			
			//Reset ball position
			BallDropBallScript scr = (BallDropBallScript)ball.transform.parent.GetComponent("BallDropBallScript");
			scr.resetBall();
			
			//Reset Ball lists 
			puzzleScript.ballsOnRunway = new Hashtable();
		    // Clearing this lets the gold ball win again on the next attempt.
		    greyBallReleased = false;
		    puzzleScript.lockBallsConstrains();
		}
		
		yield return StartCoroutine_Auto(BlackFader.instance.fadeOut());
	    
	    canClick = true;
		restartingPuzzle = false; 
		
		// Undoes the pause set by the release trigger, and setPuzzlePassed(false) reverses its HUD
		// flag.
		clock.resumeClock();
		gameHudScript.setPuzzlePassed(false);
    }

	//Show end game popup
    private void showEndGamePopup(EndGamePopupType type, int result)
	{
		clock.pauseClock();
        gameHudScript.setPuzzlePassed (true);
        puzzlePassed = true;
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showEndGamePopup(puzzleId, type, result);
    }
}
