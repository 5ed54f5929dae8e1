/*
 * Runs the gear puzzle. Players spawn small, middle or big wheels from size buttons, drag them and
 * drop them on holes, after which every gear's Z rotation is freed so physics can turn the train.
 * Update turns pointer press, hold and release into select, drag and place-or-delete steps, and it
 * ends the game when the clock reaches the time limit. selectedWheel is shared state: the button
 * handler creates it, Update moves and drops it, and the overlap path through wrongPlacedWheel and
 * hideErrorSign deletes it. canClick and puzzlePassed block input during the error effect and
 * after the game ends.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;

[System.Serializable]
public class GearMainScript : MonoBehaviour
{
    public GameBackgroundEffect gameBackgroundScript;
    public GameHudScript gameHudScript;
    public string puzzleId;
    

    public GameObject startGear;
    public GameObject finalGear;
    public GameObject clickedSizeBtn;
    public GameObject holes;
    public GameObject smallWheelPrefab;
    public GameObject middleWheelPrefab;
    public GameObject bigWheelPrefab;
    public GameObject background;
    public GameObject errorSign;
    public GameObject desk;
    public bool thumbBtnClick;



    public AudioClip soundPlaceWheel;
    public AudioClip changeTypeOfWheelSound;
    public AudioClip deleteWheeelSound;
    public GameObject backgroundSound;

    /// <summary>
    /// Largest distance in world units from the tap to a hole at which a drop snaps onto that hole.
    /// </summary>
    float MINIMUM_DISTANCE = 8;

    int clickedSizeId = 1;
    /// <summary>
    /// Wheel being created or dragged. It stays set after a successful drop, so wrongPlacedWheel
    /// can act on the wheel just placed.
    /// </summary>
    GameObject selectedWheel;
    GameObject clickedObject;
    /// <summary>
    /// World position of the latest press or drag, read by getNearestPoint.
    /// </summary>
    Vector3 tapCoordinates;

    public List<GameObject> wheelsOnScene;

 

    Hashtable puzzleData;
    int timeLimit;
    bool puzzlePassed = false;
    bool clickOnUI = false;
    /// <summary>
    /// Cleared during the error effect and after a win; Update and selectGearSizeBtn ignore input
    /// while it is false.
    /// </summary>
    bool canClick = false;
    /// <summary>
    /// Hole transforms in child order, used as the candidate snap points.
    /// </summary>
    List<Transform> pointsList;

    Clock clock;

    //--------------------------------------
    // START / UPDATE
    //--------------------------------------

    public virtual void Start()
    {

        StartCoroutine(BlackFader.instance.fadeOut());

        // PUZZLE_DATA must hold an entry for puzzleId with an int under timeLimit; otherwise the
        // lookups or casts fail.
        puzzleData = (Hashtable)PuzzleData.PUZZLE_DATA[puzzleId];

        timeLimit = (int)puzzleData["timeLimit"];

        gameBackgroundScript.setPuzzleId(puzzleId);
        gameHudScript.setPuzzleId(puzzleId);

        clock = (Clock) gameHudScript.gameObject.GetComponent("Clock");

        Camera.mainCamera.transparencySortMode = TransparencySortMode.Orthographic;
        // The error sign starts fully transparent; wrongPlacedWheel fades it in.
        Color signColor = errorSign.renderer.material.color;
        signColor.a = 0;
        errorSign.renderer.material.color = signColor;
        wheelsOnScene = new List<GameObject>();

        pointsList = new List<Transform>();



        int deskRenderQueue = desk.renderer.material.renderQueue;



        // Each direct child of holes becomes a snap point.
        foreach (Transform hole in holes.transform)
        {
            pointsList.Add(hole);
        }

        canClick = true;
    }
    



    public virtual void Update()
    {
        if (!PopupManager.isPopupActive() && !puzzlePassed)
        {
            // Example: with a 120 second limit, the fail popup opens once the clock reads 120.
            // showEndGamePopup sets puzzlePassed, so the popup opens only once.
            if (timeLimit - clock.getSeconds() <= 0)
            {
                showEndGamePopup(EndGamePopupType.TimeFail, 0);
            }
        }

        if (!puzzlePassed && canClick)
        {
            if (!PopupManager.isPopupActive())
            {

                if (CursorUtils.ray() != null && CursorUtils.hitState() == HitState.Down)
                {
                    RaycastHit hit = new RaycastHit();
                    if (Physics.Raycast((Ray)CursorUtils.ray(), out hit, 500) && hit.collider)
                    {
                        clickedObject = hit.collider.gameObject;

                        // Tapping empty background drops the selection and restores its opacity,
                        // except while thumbBtnClick is set by a size button.
                        if (clickedObject.name == "Background" && !thumbBtnClick) // clicked place for adding
                        {
                            tapCoordinates = CursorUtils.cursorPosition3D(background);

                            if (selectedWheel)
                            {

                                GearWheelScript selectedScript = (GearWheelScript)selectedWheel.GetComponent("GearWheelScript");
                                selectedScript.setAlpha(1.0f);
                            }

                            selectedWheel = null;
                        }
                        else // delete or drag
                        {
                            // Any press that is not handled as a background tap clears the button
                            // flag.
                            thumbBtnClick = false;

                            // isGear serves only as a yes/no test here; the hit collider is a
                            // child, and selectWheel takes its parent.
                            if (isGear(clickedObject.name) > -1)                             
                            {                                                     
                                selectWheel();
                            }
                            
                        }
                        
                    }
                }
                else if (CursorUtils.hitState() == HitState.DownNoChange)
                {
                    if (selectedWheel != null)
                    {

                        // While the press is held, the selected wheel follows the cursor projected
                        // onto the background.
                        tapCoordinates = CursorUtils.cursorPosition3D(background);
                        selectedWheel.transform.position = tapCoordinates;

                    }
                }
                else if (CursorUtils.hitState() == HitState.Up)
                {
                    if (selectedWheel != null)
                    {
                        // Example: with MINIMUM_DISTANCE 8, a release 5 units from a hole snaps
                        // the wheel there. At 9 units from every hole the result is Vector3.one,
                        // and the wheel is deleted even if it was placed before.
                        Vector3 pos = getNearestPoint();
                        if (pos != Vector3.one)
                        {
                            placeNewWheelOnScene();
                        }
                        else
                        {
                            deleteGear();
                        }



                    }
                }
            }
            
        }

    }



    void placeNewWheelOnScene()
    {

        // The hole is looked up again from tapCoordinates, and nothing changes if no hole is in
        // range.
        Vector3 pos = getNearestPoint();
        if (pos == Vector3.one) return;       
        
                       
                GameObject newObject = null;                
                GearWheelScript newScript = null;

                if (selectedWheel != null)
                {
                    newObject = selectedWheel;
                    newScript = (GearWheelScript)newObject.GetComponent("GearWheelScript");

                    newObject.transform.position = pos;
                    // Restores the child colliders, which also zeros the wheel's spin, so overlap
                    // triggers can fire against the placed gears.
                    newScript.enableAllColiders(true);

                    newScript.setAlpha(1.0f);
                }

                // An already placed wheel dropped on a peg again is listed once.
                if (!wheelsOnScene.Contains(selectedWheel)) wheelsOnScene.Add(selectedWheel);
                audio.PlayOneShot(soundPlaceWheel, Mathf.Min(AudioListener.volume, audio.volume));
                // Freeing Z rotation lets the driven gears turn the new wheel; an overlap then
                // reaches wrongPlacedWheel through GearColliderScript.
                freeAllGears();
    }

        /// <summary>
        /// Maps a clicked name to 1 to 4, or to -1 for anything else; spawned wheels are renamed
        /// wheel and so map to 4.
        /// </summary>
        int isGear(string name)
        {
            if (name == "smallWheel")
            {
                return 1;
            }
            else if (name == "middleWheel")
            {
                return 2;
            }
            else if (name == "bigWheel")
            {
                return 3;
            }
            else if (name == "wheel")
            {
                return 4;
            }

            return -1;
        }

        public virtual void deleteGear()
        {
            // With no selection, nothing is removed and no sound plays.
            if (selectedWheel)
            {
                // Removes the first matching entry only; placeNewWheelOnScene keeps the list free
                // of duplicates.
                for (int j = 0; j < wheelsOnScene.Count; ++j)
                {
                    if (wheelsOnScene[j] == selectedWheel)
                    {
                        wheelsOnScene.RemoveAt(j);
                        break;
                    }
                }



                Destroy(selectedWheel);
                selectedWheel = null;
                audio.PlayOneShot(deleteWheeelSound, Mathf.Min(AudioListener.volume, audio.volume));
            }

        }

        void freeAllGears()
        {

            // Destroyed wheels compare equal to null in Unity and are skipped.
            for (int i = 0; i < wheelsOnScene.Count; ++i)
            {
                if (wheelsOnScene[i] != null)
                {
                    GameObject currWheel = wheelsOnScene[i];

                    GearWheelScript script = (GearWheelScript)currWheel.GetComponent("GearWheelScript");
                    // Clears only the Z rotation bit and leaves any other freeze flags in place.
                    script.rigid.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
                }

            }

            // Example: after wrongPlacedWheel sets FreezeAll on the final gear, this leaves its
            // position and its X and Y rotation frozen but lets it spin about Z.
            finalGear.rigidbody.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
            startGear.rigidbody.constraints &= ~RigidbodyConstraints.FreezeRotationZ;
            
        } 

      
        /// <summary>
        /// Returns the first hole in pointsList within MINIMUM_DISTANCE of tapCoordinates, which is
        /// not necessarily the closest, or Vector3.one when none qualifies.
        /// </summary>
        Vector3 getNearestPoint()
        {
            float distance;

            for (int i = 0; i < pointsList.Count; ++i)
            {
                distance = Vector3.Distance(tapCoordinates, pointsList[i].position);                
                if (Mathf.Abs(distance) <= MINIMUM_DISTANCE) return pointsList[i].position;
                
            }

            return Vector3.one;
        }

        
        void selectWheel()
        {
            GearWheelScript script = null;
            // The previous selection gets full opacity back before it is replaced.
            if (selectedWheel)
            {
                script = (GearWheelScript)selectedWheel.GetComponent("GearWheelScript");
                script.setAlpha(1.0f);
            }
            selectedWheel = clickedObject.transform.parent.gameObject;
            script = (GearWheelScript)selectedWheel.GetComponent("GearWheelScript");
            // A picked-up wheel loses its colliders and is drawn at 0.3 alpha until it is dropped.
            script.enableAllColiders(false);
            script.setAlpha(0.3f);
        }

        public virtual void selectGearSizeBtn(GameObject btn, int sizeId)
        {
           
            if (canClick && !PopupManager.isPopupActive())
            {
                
                GearWheelScript wheelScript = null;   
                Vector3 pos = CursorUtils.cursorPosition3D(background);

                // mainScript is set on the prefab before cloning, so the clone's Awake passes it
                // on to its collider child.
                if (sizeId == 1)
                {
                    wheelScript = (GearWheelScript)smallWheelPrefab.GetComponent("GearWheelScript");
                    wheelScript.mainScript = this;
                    // Spawns at the cursor's x and y with z fixed at 16.
                    selectedWheel = (GameObject)Instantiate(smallWheelPrefab, new Vector3(pos.x, pos.y, 16), Quaternion.identity);
                    

                }
                else if (sizeId == 2)
                {
                    wheelScript = (GearWheelScript)middleWheelPrefab.GetComponent("GearWheelScript");
                    wheelScript.mainScript = this;
                    selectedWheel = (GameObject)Instantiate(middleWheelPrefab, new Vector3(pos.x, pos.y, 16), Quaternion.identity);
                   
                }
                else if (sizeId == 3)
                {
                    wheelScript = (GearWheelScript)bigWheelPrefab.GetComponent("GearWheelScript");
                    wheelScript.mainScript = this;
                    selectedWheel = (GameObject)Instantiate(bigWheelPrefab, new Vector3(pos.x, pos.y, 16), Quaternion.identity); 
                   
                }

                wheelScript = (GearWheelScript)selectedWheel.GetComponent("GearWheelScript");
                // Renamed wheel, which isGear maps to 4.
                selectedWheel.name = "wheel";
                wheelScript.enableAllColiders(false);
                wheelScript.setAlpha(0.3f);


                audio.PlayOneShot(changeTypeOfWheelSound, Mathf.Min(AudioListener.volume, audio.volume));
            }

        }

        public virtual void wrongPlacedWheel()
        {
            // Ignored while nothing is selected or no wheel has been placed.
            if (selectedWheel == null || wheelsOnScene.Count == 0) return;

            // Blocks input until hideErrorSign runs at the end of the fade-in.
            canClick = false;
            // Freezes the final gear entirely; freeAllGears later frees only its Z rotation.
            finalGear.rigidbody.constraints = RigidbodyConstraints.FreezeAll | (RigidbodyConstraints)1;

           

            Color signColor = errorSign.renderer.material.color;
            signColor.a = 0;
            errorSign.renderer.material.color = signColor;
            Vector3 pos = selectedWheel.transform.position;
            // Places the sign at the wheel's x and y with z 17.
            errorSign.transform.position = new Vector3(pos.x, pos.y, 17);
            
            GearWheelScript wheelScript = (GearWheelScript)selectedWheel.GetComponent("GearWheelScript");
            wheelScript.enableAllColiders(false);            
            // Hides the offending wheel at once; hideErrorSign destroys it.
            wheelScript.setAlpha(0);
            audio.PlayOneShot(deleteWheeelSound, Mathf.Min(AudioListener.volume, audio.volume));

            
            // Fades the sign in over 0.5 s, then calls hideErrorSign on this object.
            iTween.ColorTo(errorSign, new Hashtable()
                                {
                                      {"a",1},
                                      {"time",0.5f},
                                      {"oncomplete","hideErrorSign"},
                                      {"onCompleteTarget",gameObject} });

    }


    public virtual void hideErrorSign()
    {
        
        iTween.ColorTo(errorSign, new Hashtable()
                                {
                                      {"a",0},
                                      {"time",1}
                                          });

        // Deletes the offending wheel, frees the remaining gears again and re-enables input while
        // the sign fades out over 1 s.
        deleteGear();
        freeAllGears();
        canClick = true;
    }

        // --------------------------------------
        // WINNING
        // --------------------------------------

    public virtual IEnumerator winPuzzle()
    {
        // Stops input and the time-limit check before the 2 s pause, so a late timeout cannot
        // replace the win popup.
        canClick = false;
        puzzlePassed = true;
        clock.pauseClock();
            
        gameHudScript.setPuzzlePassed(true);

        yield return new WaitForSeconds(2);

        // The result passed is the clock's elapsed seconds.
        showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
    }

        private void showEndGamePopup(EndGamePopupType type, int result)
        {
            // Shared by the timeout and win paths; setting puzzlePassed here stops further time
            // checks and input.
            PopupManager.instance.clearMessages();
            clock.pauseClock();
            gameHudScript.setPuzzlePassed(true);
            puzzlePassed = true;

            backgroundSound.audio.Stop();

            PopupManager.instance.hudCam = Utils.getCamera("HudCam");
            PopupManager.instance.showEndGamePopup(puzzleId, type, result);
        }
}
