/*
 * Runs the in-game HUD: it shows the countdown and the move counter, opens a pause menu from a
 * button or the Escape key, and plays a warning sound in the last ten seconds. Awake fetches the
 * Clock, and setPuzzleId or setSlidePuzzleId then starts it, so those must come after Awake. Every
 * frame, Update reads the pause menu's isPaused flag to pause or resume the clock, then redraws
 * the remaining time.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameHudScript : MonoBehaviour
{
    public Material redFontMat;

    public GameObject pauseBtn;

    public TextMesh clockText;

    public TextMesh movesText;

    public GameObject movesIcon;

    public GameObject PauseMenuPrefab;

    private string puzzleId;

    private Hashtable puzzleData;

    private Clock clock;

    private int timeLimit;

    private PuzzleType puzzleType;

    private bool puzzlePassed;

    private bool isPaused;

    private PauseMenu PauseScript;

    public virtual void Awake()
    {
        // The Clock must sit on this same GameObject. setTimeLimit and Update use it without a
        // null check.
        clock = (Clock) gameObject.GetComponent("Clock");
        // The button is registered with the HUD camera so that a tap calls onPausePressed on this
        // object by name.
        InteractionUtils.addObject(this.pauseBtn, "onPausePressed", gameObject, Utils.getCamera("HudCam"));
    }

    public virtual void setPuzzleId(string pid)
    {
        this.puzzleId = pid;
        object entry = PuzzleData.PUZZLE_DATA[puzzleId];
        if (!(entry is Hashtable))
            entry = RuntimeServices.Coerce(entry, typeof(Hashtable));
        this.puzzleData = (Hashtable) entry;
        setPuzzleType((PuzzleType) puzzleData["type"]);
        setTimeLimit(RuntimeServices.UnboxInt32(puzzleData["timeLimit"]));
    }

    public virtual void setSlidePuzzleId(string pid)
    {
        this.puzzleId = pid;
        this.puzzleData = (Hashtable) SlidePuzzleData.PUZZLE_DATA[puzzleId];
        setPuzzleType((PuzzleType) puzzleData["type"]);
        setTimeLimit(RuntimeServices.UnboxInt32(puzzleData["timeLimit"]));
    }

    private void setPuzzleType(PuzzleType type)
    {
        puzzleType = type;
        // The moves icon and text are enabled only for Moves puzzles. For other types they keep
        // their scene state.
        if (puzzleType == PuzzleType.Moves) {
            movesIcon.renderer.enabled = true;
            this.movesText.renderer.enabled = true;
        }
    }

    public virtual void setMoves(int moves)
    {
        // Concatenating with an empty string turns the number into text, so 12 becomes "12".
        movesText.text = string.Empty + moves;
    }

    private void setTimeLimit(int limit)
    {
        timeLimit = limit;
        clock.startClock();
    }

    public virtual void setPuzzlePassed(bool status)
    {
        puzzlePassed = status;
    }

    public virtual void onPausePressed()
    {
        // Pausing is ignored once the puzzle is passed. The isPaused guard stops a second menu
        // from opening while one is already open.
        if (!puzzlePassed) {
            this.pauseBtn.audio.Play();
            if (!isPaused) {
                isPaused = true;
                GameObject pauseMenu = (GameObject) UnityEngine.Object.Instantiate(PauseMenuPrefab);
                PauseScript = pauseMenu.GetComponent<PauseMenu>();
                PauseScript.puzzleId = puzzleId;
            }
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !isPaused && !PopupManager.isPopupActive())
            onPausePressed();
        // Unity's bool check on PauseScript is false once the menu object is destroyed. When the
        // menu reports it is unpaused, isPaused is cleared so the button or Escape can open it
        // again.
        if (PauseScript) {
            if (PauseScript.isPaused) {
                clock.pauseClock();
                if (audio.isPlaying)
                    audio.Pause();
            } else {
                if (isPaused)
                    isPaused = false;
                // The clock stays frozen after the puzzle is passed.
                if (!puzzlePassed)
                    clock.resumeClock();
            }
        }

        // A timeLimit of 0 leaves the clock text unchanged. With a limit of 60 and 45 seconds
        // elapsed, it shows Clock.getTime(15).
        if (timeLimit != 0)
            clockText.text = Clock.getTime(timeLimit - clock.getSeconds()).ToString();
        // When elapsed time exactly equals the limit, the clock stops and the alarm is silenced.
        // Otherwise, with 10 seconds or fewer left (for example, 50 of 60 seconds elapsed), the
        // alarm starts and the text turns red.
        if (timeLimit == clock.getSeconds()) {
            clock.pauseClock();
            if (audio.isPlaying)
                audio.Stop();
        } else if (timeLimit - clock.getSeconds() <= 10) {
            if (!audio.isPlaying && !PopupManager.isPopupActive())
                audio.Play();
            this.clockText.gameObject.renderer.material = redFontMat;
        }
    }

    public virtual void OnDestroy()
    {
        // Undoes the button registration made in Awake.
        InteractionUtils.removeObject(this.pauseBtn);
    }
}
