/*
 * Runs a drag-and-drop puzzle in which fuses are dragged from shuffled slots into contacts, and
 * the puzzle is won when each contact holds the fuse whose name matches the slipper wired to it.
 * Start shuffles slipper positions, fuse slots and cable textures, builds three fixed
 * slipper-to-contact tables and picks the one that matches the chosen texture. Update handles the
 * cursor states Down, DownNoChange and Up to pick up, drag and drop a fuse, snapping it to a free
 * contact or slot or tweening it back. Seating a fuse in a contact plays a sound and runs
 * checkForWin, and the clock can end the game with a time-fail popup.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class ColorFusesMainScript : MonoBehaviour
{
    public GameObject[] contactPoints;
    public GameObject[] slippersArray;
    /// <summary>
    /// Filled in Start with the editor positions of the slippers, so the shuffled slippers trade
    /// these spots instead of moving to new ones.
    /// </summary>
    public Vector3[] slippersPoints;
    public GameObject[] fusesArray;
    public GameObject[] fusesSlots;
    public Texture[] cablesBackgroundArray;
    public GameObject cableBackground;
    public GameObject background;
    public GameHudScript gameHudScript;
    public string puzzleId;
    public GameObject backgroundSound;
    public GameBackgroundEffect gameBackgroundScript;
    public AudioClip placingFuseSound;
    [NonSerialized]
    public static float MINIMUM_DISTANCE = 0.2f;
    /// <summary>
    /// Maps each fuse's GameObject name to its ColorFuseScript, so fuse names must be unique;
    /// filled in Start and read on every drop and occupancy check.
    /// </summary>
    private Hashtable fusesScripts;
    private ColorFuseScript currentScript;
    private ColorFuseContactScript contactScript;
    private ColorFuseContactScript oldContactScript;
    private GameObject clickedObject;
    private GameObject clickedFuse;
    private GameObject clickedContact;
    private UnityScript.Lang.Array[] solution1Array;
    private UnityScript.Lang.Array[] solution2Array;
    private UnityScript.Lang.Array[] solution3Array;
    /// <summary>
    /// One of the three solution tables; each row holds a slipper at index 0 and the contact it
    /// must feed at index 1.
    /// </summary>
    private UnityScript.Lang.Array[] currentSolution;
    private Vector3 cursorPosition;
    private Vector3 clickedObjectPos;
    private float distX;
    private float distY;
    /// <summary>
    /// Set on win or timeout; it stops all input handling in Update and keeps checkForWin from
    /// running again.
    /// </summary>
    private bool win;
    private bool gameStart;
    private Clock clock;
    private bool puzzlePassed;
    private Hashtable puzzleData;
    private int timeLimit;
    private Vector3 fingerCoordinates;
    public virtual void Start()
    {
        Camera.main.transparencySortMode = TransparencySortMode.Orthographic;
        int i = 0;
        GameObject slipper = null;
        // Positions are recorded before the shuffle so that afterwards slipper i can be moved onto
        // recorded spot i.
        slippersPoints = new Vector3[slippersArray.Length];
        for (i = 0; i < slippersPoints.Length; i++)
        {
            slipper = slippersArray[i];
            slippersPoints[i] = slipper.transform.position;
        }
        slippersArray = (GameObject[])Utils.randomizeArray((UnityScript.Lang.Array)slippersArray).ToBuiltin(typeof(GameObject));
        for (i = 0; i < slippersArray.Length; i++)
        {
            slippersArray[i].transform.position = slippersPoints[i];
        }
        fusesScripts = new Hashtable();
        // Shuffling the slots gives each fuse a random start slot; fusesArray[i] takes slot i, so
        // there must be at least as many slots as fuses.
        fusesSlots = (GameObject[])Utils.randomizeArray((UnityScript.Lang.Array)fusesSlots).ToBuiltin(typeof(GameObject));
        ColorFuseScript colorFuseScript = null;
        for (i = 0; i < fusesArray.Length; i++)
        {
            fusesArray[i].transform.position = fusesSlots[i].transform.position;
            colorFuseScript = (ColorFuseScript)fusesArray[i].GetComponent(typeof(ColorFuseScript));
            fusesScripts[fusesArray[i].name] = colorFuseScript;
            // initPosition is where the fuse returns after a drop with no free target, and
            // positionedIn marks this slot as taken for noOtherFuseOnPosition.
            colorFuseScript.initPosition = fusesArray[i].transform.position;
            colorFuseScript.positionedIn = fusesSlots[i];
        }
        // The tables are built after the slipper shuffle, so row i names whichever slipper now
        // stands at spot i, while the contact for each spot is fixed per cable texture; for
        // example, spot 0 goes to contact 4 in all three tables.
        solution1Array = new UnityScript.Lang.Array[5];
        for (i = 0; i < 5; i++)
        {
            solution1Array[i] = (UnityScript.Lang.Array)new GameObject[2];
        }
        solution1Array[0][0] = slippersArray[0];
        solution1Array[0][1] = contactPoints[4];
        solution1Array[1][0] = slippersArray[1];
        solution1Array[1][1] = contactPoints[1];
        solution1Array[2][0] = slippersArray[2];
        solution1Array[2][1] = contactPoints[3];
        solution1Array[3][0] = slippersArray[3];
        solution1Array[3][1] = contactPoints[0];
        solution1Array[4][0] = slippersArray[4];
        solution1Array[4][1] = contactPoints[2];
        solution2Array = new UnityScript.Lang.Array[5];
        for (i = 0; i < 5; i++)
        {
            solution2Array[i] = (UnityScript.Lang.Array)new GameObject[2];
        }
        solution2Array[0][0] = slippersArray[0];
        solution2Array[0][1] = contactPoints[4];
        solution2Array[1][0] = slippersArray[1];
        solution2Array[1][1] = contactPoints[1];
        solution2Array[2][0] = slippersArray[2];
        solution2Array[2][1] = contactPoints[0];
        solution2Array[3][0] = slippersArray[3];
        solution2Array[3][1] = contactPoints[3];
        solution2Array[4][0] = slippersArray[4];
        solution2Array[4][1] = contactPoints[2];
        solution3Array = new UnityScript.Lang.Array[5];
        for (i = 0; i < 5; i++)
        {
            solution3Array[i] = (UnityScript.Lang.Array)new GameObject[2];
        }
        solution3Array[0][0] = slippersArray[0];
        solution3Array[0][1] = contactPoints[4];
        solution3Array[1][0] = slippersArray[1];
        solution3Array[1][1] = contactPoints[2];
        solution3Array[2][0] = slippersArray[2];
        solution3Array[2][1] = contactPoints[3];
        solution3Array[3][0] = slippersArray[3];
        solution3Array[3][1] = contactPoints[0];
        solution3Array[4][0] = slippersArray[4];
        solution3Array[4][1] = contactPoints[1];
        cablesBackgroundArray = (Texture[])Utils.randomizeArray((UnityScript.Lang.Array)cablesBackgroundArray).ToBuiltin(typeof(Texture));
        // Random.Range with int bounds 0 and 2 returns 0 or 1, so only the first two textures of
        // the shuffled array can be shown.
        cableBackground.renderer.material.mainTexture = cablesBackgroundArray[UnityScript.Lang.UnityBuiltins.parseInt(UnityEngine.Random.Range(0, 2))];
        Texture mainTexture = cableBackground.renderer.material.mainTexture;
        currentSolution = new UnityScript.Lang.Array[5];
        // The shown texture's name selects the solution table that checkForWin compares against.
        if (mainTexture.name == "cables1")
        {
            currentSolution = solution1Array;
        }
        else if (mainTexture.name == "cables2")
        {
            currentSolution = solution2Array;
        }
        else if (mainTexture.name == "cables3")
        {
            currentSolution = solution3Array;
        }
        background.renderer.material.renderQueue = -1;
        puzzleData = (Hashtable)RuntimeServices.Coerce(PuzzleData.PUZZLE_DATA[puzzleId], typeof(Hashtable));
        // The limit comes from the per-puzzle data table keyed by puzzleId and is compared with
        // the clock's seconds every frame in Update.
        timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
        gameHudScript.setPuzzleId(puzzleId);
        gameBackgroundScript.setPuzzleId(puzzleId);
        clock = (Clock)gameHudScript.gameObject.GetComponent(typeof(Clock));
        StartCoroutine(BlackFader.instance.fadeOut());
    }
    public virtual void Update()
    {
        // Input is ignored once the game has ended or while any popup is open.
        if (!win && !PopupManager.isPopupActive())
        {
            if (!RuntimeServices.EqualityOperator(CursorUtils.ray(), null) && CursorUtils.hitState() == HitState.Down)
            {
                RaycastHit hitInfo = default(RaycastHit);
                // The ray reaches 15 units; a press that hits nothing clears clickedObject but
                // keeps clickedFuse, and a hit on something that is neither a fuse nor the
                // background keeps the current selection as well.
                if (Physics.Raycast((Ray)CursorUtils.ray(), out hitInfo, 15f))
                {
                    if (hitInfo.collider != null)
                    {
                        clickedObject = hitInfo.collider.gameObject;
                        if (isFuse(clickedObject))
                        {
                            clickedFuse = clickedObject;
                        }
                        else if (clickedObject == background)
                        {
                            clickedFuse = null;
                        }
                    }
                }
                else
                {
                    clickedObject = null;
                }
            }
            else if (CursorUtils.hitState() == HitState.DownNoChange && clickedFuse != null)
            {
                fingerCoordinates = CursorUtils.cursorPosition3D(background);
                // While the pointer is held, the fuse follows the cursor projected onto the
                // background, at the same z of 0.311 that is used for resting in slots.
                clickedFuse.transform.position = new Vector3(fingerCoordinates.x, fingerCoordinates.y, 0.311f);
            }
            else if (CursorUtils.hitState() == HitState.Up && clickedFuse != null)
            {
                // A contact is tried before a slot; Vector3.zero below marks that no target was
                // found.
                GameObject contact = nearestContact(clickedFuse);
                GameObject fusePlace = nearestFusePlace(clickedFuse);
                Vector3 contactPosition = Vector3.zero;
                if (contact)
                {
                    contactPosition = contact.transform.position;
                }
                Vector3 fusePlacePosition = Vector3.zero;
                if (fusePlace)
                {
                    fusePlacePosition = fusePlace.transform.position;
                }
                ColorFuseScript colorFuseScript = (ColorFuseScript)RuntimeServices.Coerce(fusesScripts[clickedFuse.name], typeof(ColorFuseScript));
                // A fuse that goes to a new contact or slot leaves the contact it sat in empty.
                oldContactScript = (ColorFuseContactScript)colorFuseScript.positionedIn.GetComponent(typeof(ColorFuseContactScript));
                if (oldContactScript && (contactPosition != Vector3.zero || fusePlacePosition != Vector3.zero))
                {
                    oldContactScript.connectedFuse = null;
                }
                // Seating in a contact records the fuse on the contact's script, which is what
                // checkForWin reads, and then triggers the sound and the win check.
                if (contactPosition != Vector3.zero)
                {
                    colorFuseScript.initPosition = new Vector3(contactPosition.x, contactPosition.y, 0.28f);
                    colorFuseScript.positionedIn = contact;
                    ColorFuseContactScript colorFuseContactScript = (ColorFuseContactScript)contact.GetComponent(typeof(ColorFuseContactScript));
                    colorFuseContactScript.connectedFuse = clickedFuse;
                    fusePlacedSound();
                }
                else if (fusePlacePosition != Vector3.zero)
                {
                    colorFuseScript.initPosition = new Vector3(fusePlacePosition.x, fusePlacePosition.y, 0.311f);
                    colorFuseScript.positionedIn = fusePlace;
                }
                // When no free target is near, initPosition is unchanged and the fuse slides back
                // over 0.5 seconds to where it last sat.
                iTween.MoveTo(clickedFuse, new Hashtable
                {
                    { "position", colorFuseScript.initPosition },
                    { "time", 0.5f },
                    { "easeType", "linear" }
                });
                clickedFuse = null;
            }
            // Setting win on timeout stops further input and makes this popup fire only once, with
            // a result of 0.
            if (timeLimit - clock.getSeconds() <= 0)
            {
                win = true;
                showEndGamePopup(EndGamePopupType.TimeFail, 0);
            }
        }
    }
    /// <summary>
    /// Returns the first contact in array order that lies within MINIMUM_DISTANCE and holds no
    /// fuse, not strictly the closest; because the dragged fuse still counts as occupying its old
    /// place, dropping it back there returns null.
    /// </summary>
    private GameObject nearestContact(GameObject fuse)
    {
        float distance = 0f;
        for (int i = 0; i < contactPoints.Length; i++)
        {
            distance = Vector3.Distance(fuse.transform.position, contactPoints[i].transform.position);
            if (!(Mathf.Abs(distance) > MINIMUM_DISTANCE) && noOtherFuseOnPosition(contactPoints[i]))
            {
                return contactPoints[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Same first-match search as nearestContact, over the fuse slots.
    /// </summary>
    private GameObject nearestFusePlace(GameObject fuse)
    {
        float distance = 0f;
        for (int i = 0; i < fusesSlots.Length; i++)
        {
            distance = Vector3.Distance(fuse.transform.position, fusesSlots[i].transform.position);
            if (!(Mathf.Abs(distance) > MINIMUM_DISTANCE) && noOtherFuseOnPosition(fusesSlots[i]))
            {
                return fusesSlots[i];
            }
        }
        return null;
    }
    /// <summary>
    /// True when no fuse, the dragged one included, has this place as its positionedIn.
    /// </summary>
    private bool noOtherFuseOnPosition(GameObject place)
    {
        ColorFuseScript colorFuseScript = null;
        for (int i = 0; i < fusesArray.Length; i++)
        {
            colorFuseScript = (ColorFuseScript)RuntimeServices.Coerce(fusesScripts[fusesArray[i].name], typeof(ColorFuseScript));
            if (place == colorFuseScript.positionedIn)
            {
                return false;
            }
        }
        return true;
    }
    private void fusePlacedSound()
    {
        // Volume is capped by both the global listener volume and this object's source volume; for
        // example, 0.5 and 0.8 give 0.5.
        audio.PlayOneShot(placingFuseSound, Mathf.Min(AudioListener.volume, audio.volume));
        if (!win)
        {
            checkForWin();
        }
    }
    public virtual bool isFuse(GameObject obj)
    {
        for (int i = 0; i < fusesArray.Length; i++)
        {
            if (obj == fusesArray[i])
            {
                return true;
            }
        }
        return false;
    }
    public virtual bool isContact(GameObject obj)
    {
        for (int i = 0; i < contactPoints.Length; i++)
        {
            if (obj == contactPoints[i])
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Walks the solution rows and stops at the first empty contact or name mismatch, so puzzleWin
    /// starts only when all five contacts hold fuses named like their slippers; for example, row 2
    /// of solution1Array needs contact 3 to hold the fuse named after the slipper at spot 2.
    /// </summary>
    public virtual void checkForWin()
    {
        GameObject slipper = null;
        GameObject contact = null;
        ColorFuseContactScript colorFuseContactScript = null;
        GameObject connectedFuse = null;
        for (int i = 0; i < currentSolution.Length; i++)
        {
            slipper = (GameObject)RuntimeServices.Coerce(currentSolution[i][0], typeof(GameObject));
            contact = (GameObject)RuntimeServices.Coerce(currentSolution[i][1], typeof(GameObject));
            colorFuseContactScript = (ColorFuseContactScript)contact.GetComponent(typeof(ColorFuseContactScript));
            connectedFuse = colorFuseContactScript.connectedFuse;
            if (connectedFuse == null || slipper == null)
            {
                return;
            }
            if (slipper.name != connectedFuse.name)
            {
                print(slipper.name + " != " + connectedFuse.name);
                return;
            }
        }
        StartCoroutine(puzzleWin());
    }
    /// <summary>
    /// win is set at once, so neither a second check nor the timeout can fire during the one-second
    /// pause before the popup, which reports the elapsed seconds.
    /// </summary>
    public virtual IEnumerator puzzleWin()
    {
        win = true;
        gameStart = false;
        clock.pauseClock();
        gameHudScript.setPuzzlePassed(true);
        puzzlePassed = true;
        yield return new WaitForSeconds(1f);
        showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
    }
    /// <summary>
    /// Shared end path for win and timeout: it stops the clock, sets the passed flags in both
    /// cases, stops the background music and gives the popup manager the HudCam camera.
    /// </summary>
    private void showEndGamePopup(EndGamePopupType type, int result)
    {
        clock.pauseClock();
        gameHudScript.setPuzzlePassed(true);
        puzzlePassed = true;
        backgroundSound.audio.Stop();
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showEndGamePopup(puzzleId, type, result);
    }
}
