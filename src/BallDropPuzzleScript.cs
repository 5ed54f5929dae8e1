/*
 * Handles clicks on the valves of a ball-drop puzzle. A click on an object carrying
 * BallDropValveScript slides the matching row one unit left or right with iTween, unless that
 * side's bolt is touching a stopper or a ball is on the runway. While the row slides, the X freeze
 * on every ball is lifted so the balls can move. After the tween, finishRowMovement relocks each
 * ball not listed in ballsOnRunway and may re-enable clicks through mainScript.canClick.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BallDropPuzzleScript : MonoBehaviour
{
    /// <summary>
    /// Shared click gate. It is cleared at the start of a valve click and set again only by the
    /// stopper early exit or by finishRowMovement.
    /// </summary>
    public BallDropMainScript mainScript = null;
    public GameObject goldBall = null;
    public GameObject[] greyBalls = null;
    /// <summary>
    /// Keyed by ball name. A ball with a non-null entry is skipped by lockBallsConstrains, and
    /// while Count is above zero, valve clicks are refused and finishRowMovement leaves clicks
    /// disabled.
    /// </summary>
    public Hashtable ballsOnRunway = null;
    public GameObject[] row1Valves = null;
    /// <summary>
    /// For each row, bolt 0 is checked before a move toward +X and bolt 1 before a move toward -X.
    /// </summary>
    public BallDropBoltScript[] row1Bolts = null;
    public GameObject row1 = null;
    public GameObject[] row2Valves = null;
    public BallDropBoltScript[] row2Bolts = null;
    public GameObject row2 = null;
    public GameObject[] row3Valves = null;
    public BallDropBoltScript[] row3Bolts = null;
    public GameObject row3 = null;
    public GameObject[] row4Valves = null;
    public BallDropBoltScript[] row4Bolts = null;
    public GameObject row4 = null;
    /// <summary>
    /// rows and greyBalls must be assigned in the inspector, because Start sizes the
    /// recorded-position arrays from their lengths.
    /// </summary>
    public GameObject[] rows = null;
    public Vector3[] rowsInitPosition = null;
    public Vector3[] grayBallsInitPos = null;
    public AudioClip moveRowSound = null;
    GameObject clickedObject = null;
    BallDropValveScript clickedObjectScript = null;

    public void Start()
    {
        int i = 0;
        // The gold ball starts frozen in X and Z position and in X rotation; grey balls get no
        // constraints until the first lockBallsConstrains.
        goldBall.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX;
        grayBallsInitPos = new Vector3[greyBalls.Length];
        rowsInitPosition = new Vector3[rows.Length];
        for (i = 0; i < greyBalls.Length; i++)
        {
            grayBallsInitPos[i] = greyBalls[i].transform.position;
        }
        for (i = 0; i < rows.Length; i++)
        {
            rowsInitPosition[i] = rows[i].transform.position;
        }
        // Starts empty, so the first valve click is not blocked by the runway check.
        ballsOnRunway = new Hashtable();
    }

    public void Update()
    {
        // All four gates must hold: a cursor ray exists, mainScript allows clicks, the cursor was
        // just pressed, and no popup is open.
        if (!RuntimeServices.EqualityOperator(CursorUtils.ray(), null) && mainScript.canClick && CursorUtils.hitState() == HitState.Down && !PopupManager.isPopupActive())
        {
            RaycastHit raycastHit;
            raycastHit = new RaycastHit();
            // The raycast reaches at most 30 units, and the press state is checked again alongside
            // the hit.
            if (Physics.Raycast((Ray)CursorUtils.ray(), out raycastHit, 30) && raycastHit.collider && CursorUtils.hitState() == HitState.Down)
            {
                clickedObject = raycastHit.collider.gameObject;
                // A hit object without a valve script is still stored in clickedObject but
                // triggers nothing.
                clickedObjectScript = (BallDropValveScript)clickedObject.GetComponent("BallDropValveScript");
                if (clickedObjectScript != null)
                    clickOnValve();
            }
        }
    }

    void clickOnValve()
    {
        mainScript.canClick = false;
        int row = clickedObjectScript.row;
        int valve = clickedObjectScript.valve;
        // These locals hold whichever row was clicked; a row outside 1..4 leaves them null.
        GameObject[] clickedValves = null;
        BallDropBoltScript[] clickedBolts = null;
        GameObject clickedRow = null;

        if (row == 1)
        {
            clickedValves = this.row1Valves;
            clickedBolts = this.row1Bolts;
            clickedRow = this.row1;
        }
        else if (row == 2)
        {
            clickedValves = this.row2Valves;
            clickedBolts = this.row2Bolts;
            clickedRow = this.row2;
        }
        else if (row == 3)
        {
            clickedValves = this.row3Valves;
            clickedBolts = this.row3Bolts;
            clickedRow = this.row3;
        }
        else if (row == 4)
        {
            clickedValves = this.row4Valves;
            clickedBolts = this.row4Bolts;
            clickedRow = this.row4;
        }
        // A nonzero valve moves the row toward +X and tests bolt 0; valve 0 moves it toward -X and
        // tests bolt 1. If that bolt is touching a stopper, the move is refused and clicking is
        // re-enabled.
        if (clickedBolts[(valve != 0) ? 0 : 1].collideWithStopper)
        {
            mainScript.canClick = true;
            return;
        }
        // With any ball on the runway, the method returns here and canClick stays false.
        if (ballsOnRunway.Count > 0)
            return;
        audio.PlayOneShot(moveRowSound, Mathf.Min(AudioListener.volume, audio.volume));
        // For example, a row at x = 2 moves to x = 3 for a nonzero valve, or to x = 1 for valve 0,
        // over one second with ease-in-out.
        float movement = valve != 0 ? 1 : -1;
        iTween.MoveTo(clickedRow, new Hashtable()
        {
            { "position", new Vector3(clickedRow.transform.position.x + movement, clickedRow.transform.position.y, clickedRow.transform.position.z) },
            { "time", 1 },
            { "easetype", "easeInOutQuad" },
            { "oncomplete", "finishRowMovement" },
            { "oncompletetarget", this.gameObject },
        });
        // Constraints are freed right after the tween starts, so the balls can move in X while the
        // row slides.
        freeBallsConstrains();
    }

    IEnumerator finishRowMovement()
    {
        // A half-second pause follows the tween before clicks and constraints are restored.
        yield return new WaitForSeconds(0.5f);
        if (ballsOnRunway.Count == 0)
            mainScript.canClick = true;
        // Relocking runs whether or not clicks were re-enabled.
        lockBallsConstrains();
    }

    public void freeBallsConstrains()
    {
        int i = 0;
        // Only Z position and X rotation stay frozen, so balls can move in the X-Y plane and turn
        // about Y and Z.
        goldBall.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX;
        for (i = 0; i < greyBalls.Length; i++)
            greyBalls[i].rigidbody.constraints = RigidbodyConstraints.FreezePositionZ |
                             RigidbodyConstraints.FreezeRotationX;
    }

    public void lockBallsConstrains()
    {
        int i = 0;
        // A ball is relocked only if it has no entry in ballsOnRunway. Relocking also freezes Z
        // rotation, which Start leaves free for the gold ball.
        if (RuntimeServices.EqualityOperator(ballsOnRunway[goldBall.name], null))
            goldBall.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ |
                            RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        GameObject grayBall = null;
        for (i = 0; i < greyBalls.Length; i++)
        {
            grayBall = greyBalls[i];
            if (RuntimeServices.EqualityOperator(ballsOnRunway[grayBall.name], null))
                grayBall.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ |
                            RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
        }
    }
}
