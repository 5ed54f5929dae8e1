/*
 * Runs a sliding-tile puzzle on a 3x3 or 4x4 grid: Start builds a textured tile for every cell but
 * the last and shuffles them with one of ten fixed orderings. Each tile's name is the grid cell it
 * occupies, counted from 1 row by row, and tilesHashtable maps names back to tiles. Update turns a
 * click or drag on a tile beside the empty cell into a move that swaps names with emptySpace and
 * is animated by iTween; endAnimation then re-enables input and tests for a win. A win plays a
 * z-axis wave before the win popup; reaching the time limit shows a time-out popup.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class mainSlidingPuzzle : MonoBehaviour {

    /// <summary>
    /// Chooses which level's constants Start copies into the working fields; a value other than
    /// LEVEL_1 or LEVEL_2 leaves WIDTH and HEIGHT at 0 and stores no orderings.
    /// </summary>
    public SlidingPuzzleLevel PUZZLE_LEVEL;

    #region Level Variables
    // Utils
    private float ACTIVATE_ANIMATING_X = 10f;
    /// <summary>
    /// Distances the cursor must travel from the press point, in the pixel units of
    /// CursorUtils.cursorPositionPx, before a held press counts as a drag; this one is vertical,
    /// the line above horizontal.
    /// </summary>
    private float ACTIVATE_ANIMATING_Y = 10f;

    // Level 1
    private int 	WIDTH_LVL1  				= 3;
    private int 	HEIGHT_LVL1 				= 3;
    /// <summary>
    /// Spacing is the distance between neighbouring cell centres and equals the move step, so one
    /// slide shifts a tile by exactly one cell.
    /// </summary>
    private float 	SPACING_LVL1				= 1.02f;
    private float 	moveStep_lvl1				= 1.02f; 
    /// <summary>
    /// Position of the top-left cell; columns step toward smaller x and rows toward smaller y from
    /// here.
    /// </summary>
    private float 	START_POS_X_LVL1			= 1.046f;
    private float 	START_POS_Y_LVL1			= 6.724f;
    private float 	START_POS_Z_LVL1			= -0.112f;

    // Level 2
    private int 	WIDTH_LVL2  				= 4;
    private int 	HEIGHT_LVL2 				= 4;
    /// <summary>
    /// Same layout fields for the 4x4 grid; spacing and move step match here too.
    /// </summary>
    private float 	SPACING_LVL2				= 0.76f;
    private float 	moveStep_lvl2				= 0.76f; 
    private float 	START_POS_X_LVL2			= 1.167f;
    private float 	START_POS_Y_LVL2			= 6.843f;
    private float 	START_POS_Z_LVL2			= -0.112f;

    
    // Final Variables
    private int 	WIDTH 						= 0;
    /// <summary>
    /// Working copies filled by Start from the chosen level; all grid math after Start reads only
    /// these.
    /// </summary>
    private int 	HEIGHT 						= 0;
    private float 	SPACING						= 0;
    private float 	MOVE_STEP 					= 0; 
    private float 	START_POS_X					= 0;
    private float 	START_POS_Y					= 0;
    private float 	START_POS_Z					= 0;
    /// <summary>
    /// Seconds each slide animation lasts.
    /// </summary>
    private float 	ANIMATION_SPEED = 0.4f;

    #endregion

    public GameHudScript gameHudScript;
    public string puzzleId;
    public GameObject tilePrefab;
    public Texture texture;
    /// <summary>
    /// Tiles in the order the shuffle left them, re-sorted by original position only when the end
    /// wave starts; moves rename tiles but never reorder this array.
    /// </summary>
    public GameObject[] tilesArray;
    /// <summary>
    /// Kept parallel to tilesArray, so tilesScripts[i] is the component of tilesArray[i]; the
    /// shuffle and the re-sort move both arrays together.
    /// </summary>
    public tileBehaviour[] tilesScripts;
    public GameBackgroundEffect gameBackgroundScript;
    
    // SFX
    public AudioClip slidingStones;
    
    /// <summary>
    /// True from moveTile until iTween calls endAnimation; while set, neither drags nor clicks
    /// start another move.
    /// </summary>
    private bool animating = false;
    private Shader shader;
    /// <summary>
    /// Maps a cell number string to the tile in that cell; the empty cell has no entry, so a lookup
    /// for it yields null.
    /// </summary>
    private Hashtable tilesHashtable;
    /// <summary>
    /// Cleared while a move is being decided or animated so a new press cannot select another tile;
    /// restored when a drag or click leads to no move, and by endAnimation.
    /// </summary>
    private bool canClick = true;
    private GameObject draggedObject;
    /// <summary>
    /// Number of the empty cell, 1-based in row-major order; starts at WIDTH*HEIGHT, the
    /// bottom-right cell.
    /// </summary>
    private int emptySpace;
    private int tilesArrayIndex;

    private float startDragX;
    private float startDragY;

    // 3x3 Combinations
    private int[] tileCombination3x3_1 = new int[]{8,5,3,7,1,4,2,6};
    /// <summary>
    /// In this and the other 3x3 lists, entry i names the original tile, counted from 1, that goes
    /// into slot i of the shuffled arrays, one entry per tile.
    /// </summary>
    private int[] tileCombination3x3_2 = new int[]{3,5,4,7,8,2,1,6};
    private int[] tileCombination3x3_3 = new int[]{4,8,6,3,1,5,2,7};
    private int[] tileCombination3x3_4 = new int[]{7,3,4,6,1,5,2,8};
    private int[] tileCombination3x3_5 = new int[]{2,7,8,3,4,5,1,6};
    private int[] tileCombination3x3_6 = new int[]{8,5,6,2,7,4,3,1};
    private int[] tileCombination3x3_7 = new int[]{2,1,7,3,5,4,6,8};
    private int[] tileCombination3x3_8 = new int[]{8,5,2,3,7,4,6,1};
    private int[] tileCombination3x3_9 = new int[]{3,8,1,2,7,6,5,4};
    private int[] tileCombination3x3_10 = new int[]{8,5,1,3,4,7,6,2};


    // 4x4 Combinations
    private int[] tileCombination4x4_1 = new int[]{10, 3, 8, 6, 2, 14, 4, 15, 5, 7, 12, 1, 9, 13, 11};
    /// <summary>
    /// The 4x4 lists follow the same rule with 15 entries each.
    /// </summary>
    private int[] tileCombination4x4_2 = new int[]{9, 14, 1, 4, 11, 3, 5, 7, 12, 13, 8, 15, 6, 10, 2};
    private int[] tileCombination4x4_3 = new int[]{5, 4, 11, 3, 13, 7, 1, 10, 6, 9, 8, 12, 14, 2, 15};
    private int[] tileCombination4x4_4 = new int[]{6, 5, 4, 7, 1, 11, 3, 8, 13, 12, 10, 9, 14, 15, 2};
    private int[] tileCombination4x4_5 = new int[]{5, 1, 7, 3, 9, 13, 8, 4, 10, 2, 12, 15, 6, 14, 11};
    private int[] tileCombination4x4_6 = new int[]{2, 5, 8, 12, 1, 14, 3, 4, 10, 6, 7, 15, 9, 13, 11};
    private int[] tileCombination4x4_7 = new int[]{5, 3, 6, 12, 10, 9, 15, 4, 1, 8, 2, 7, 11, 13, 14};
    private int[] tileCombination4x4_8 = new int[]{10, 1, 4, 8, 5, 13, 2, 12, 7, 6, 15, 11, 14, 9, 3};
    private int[] tileCombination4x4_9 = new int[]{2, 10, 4, 8, 1, 9, 12, 15, 14, 3, 7, 6, 5, 13, 11};
    private int[] tileCombination4x4_10 = new int[]{3, 4, 8, 2, 10, 9, 11, 15, 1, 13, 12, 6, 14, 5, 7};

    /// <summary>
    /// Keys "1" to "10" map to the current level's orderings; Start fills it and the random pick
    /// draws a key from its count.
    /// </summary>
    private Hashtable randomScenariousHash;
    
    /// <summary>
    /// Position of the moving tile when its move began; moveTile measures the one-cell step from
    /// here.
    /// </summary>
    private Vector3 moveStartPos;
    /// <summary>
    /// Pending slide direction set by the move methods; Update hands it to moveTile while it is
    /// non-empty and nothing is animating, and endAnimation clears it.
    /// </summary>
    private string moveDirection = string.Empty;
    /// <summary>
    /// Set by a solved grid or by the time limit; once set, Update stops reading input and checking
    /// the clock.
    /// </summary>
    private bool WIN = false;
    /// <summary>
    /// Lets the end wave start at most once; the time-out path sets it together with WIN so no wave
    /// runs.
    /// </summary>
    private bool cunamiStart = false;
    
    private int randomPuzzle;
    /// <summary>
    /// Press point minus current cursor position on each axis; a positive vertical value means the
    /// cursor's y has dropped since the press, a negative horizontal one that its x has grown.
    /// </summary>
    private float DHValue;
    private float DVValue;
    private bool dragHorizontal;
    private bool dragVertical;
    
    /// <summary>
    /// Cell number, 1-based row and 1-based column of the pressed tile, computed once per press.
    /// </summary>
    private int tileNumb;
    private int rowNumber;
    private int posOnRow;
    
    /// <summary>
    /// Row and column of the empty cell, taken at the same press.
    /// </summary>
    private int emptyRowNumber;
    private int emptyPosOnRow;

    private Clock clock;
    private bool puzzlePassed;
    private Hashtable puzzleData;
    
    private int timeLimit;

    /// <summary>
    /// Press and release times; a release under 0.09 seconds after the press counts as a click.
    /// </summary>
    private float mouseUpTime;
    private float mouseDownTime;

    /*********
     * END OF PUBLIC/PRIVATE VARIABLES
     *********/

    private int previousEmptySpace;
    
    // Use this for initialization
    public virtual void Start () {
        
        // Level setup must come first: every loop below depends on WIDTH and HEIGHT, and the
        // shuffle draws from this table.
        randomScenariousHash = new Hashtable();
        if(PUZZLE_LEVEL == SlidingPuzzleLevel.LEVEL_1) {
            WIDTH = WIDTH_LVL1;
            HEIGHT = HEIGHT_LVL1;
            SPACING = SPACING_LVL1;
            MOVE_STEP = moveStep_lvl1;
            START_POS_X = START_POS_X_LVL1;
            START_POS_Y = START_POS_Y_LVL1;
            START_POS_Z = START_POS_Z_LVL1;

            randomScenariousHash["1"] = tileCombination3x3_1;
            randomScenariousHash["2"] = tileCombination3x3_2;
            randomScenariousHash["3"] = tileCombination3x3_3;
            randomScenariousHash["4"] = tileCombination3x3_4;
            randomScenariousHash["5"] = tileCombination3x3_5;
            randomScenariousHash["6"] = tileCombination3x3_6;
            randomScenariousHash["7"] = tileCombination3x3_7;
            randomScenariousHash["8"] = tileCombination3x3_8;
            randomScenariousHash["9"] = tileCombination3x3_9;
            randomScenariousHash["10"] = tileCombination3x3_10;
        }
        else if (PUZZLE_LEVEL == SlidingPuzzleLevel.LEVEL_2) {
            WIDTH = WIDTH_LVL2;
            HEIGHT = HEIGHT_LVL2;
            SPACING = SPACING_LVL2;
            MOVE_STEP = moveStep_lvl2;
            START_POS_X = START_POS_X_LVL2;
            START_POS_Y = START_POS_Y_LVL2;
            START_POS_Z = START_POS_Z_LVL2;

            randomScenariousHash["1"] = tileCombination4x4_1;
            randomScenariousHash["2"] = tileCombination4x4_2;
            randomScenariousHash["3"] = tileCombination4x4_3;
            randomScenariousHash["4"] = tileCombination4x4_4;
            randomScenariousHash["5"] = tileCombination4x4_5;
            randomScenariousHash["6"] = tileCombination4x4_6;
            randomScenariousHash["7"] = tileCombination4x4_7;
            randomScenariousHash["8"] = tileCombination4x4_8;
            randomScenariousHash["9"] = tileCombination4x4_9;
            randomScenariousHash["10"] = tileCombination4x4_10;
        }

        shader = Shader.Find("Transparent/Diffuse");

        // One slot per tile, one fewer than the cells: 8 for 3x3, 15 for 4x4.
        tilesArray = new GameObject[((WIDTH * HEIGHT) - 1)];
        tilesScripts = new tileBehaviour[((WIDTH * HEIGHT) - 1)];
        
        tilesArrayIndex = 0;
        
        // Each tile's texture offset steps by one cell fraction per column and a negative one per
        // row; for 3x3 the tile at column 2, row 1 gets offset (0.667, -0.333).
        float tileWidthScale = 1f / (float)WIDTH;
        float tileHeightScale = 1f / (float)HEIGHT;
        
        Vector3 tileVector = new Vector3();
        
        int widthIndex = 0;
        int heightIndex = 0;
        
        GameObject tilePiece = null;
        
        //generate pieces
        for ( heightIndex = 0; heightIndex < HEIGHT; heightIndex++ ) {
            for ( widthIndex = 0; widthIndex < WIDTH; widthIndex++ ) {
                
                // The bottom-right cell gets no tile; being in the last row, this break also ends
                // the outer loop.
                if (widthIndex + 1 == WIDTH && heightIndex + 1 == HEIGHT) {
                    break;
                }
                
                Material tileMaterial = new Material(shader);
                
                tileMaterial.mainTextureScale = new Vector2(1f, 1f);
                tileMaterial.mainTextureOffset = new Vector2(tileWidthScale * widthIndex, tileHeightScale * -heightIndex);
                
                tilePiece = Instantiate(tilePrefab, 
                                        new Vector3(0f, 0f, 0f),
                                        Quaternion.Euler(90f,0f,0f)) as GameObject;
                
                // Disable tile
                tilePiece.renderer.enabled = false;
                
                tilePiece.transform.Find("face").renderer.material = tileMaterial;
                tilePiece.transform.Find("face").renderer.material.mainTexture = texture;
                
                tilesArray[tilesArrayIndex] = tilePiece;
                
                //add tile script
                tilesScripts[tilesArrayIndex] = tilePiece.GetComponent(typeof(tileBehaviour)) as tileBehaviour;
                // The tile's creation order, counted from 1, is its solved cell number; checkIfWin
                // and reArrangeTilesArray rely on it.
                tilesScripts[tilesArrayIndex].originalPossition = tilesArrayIndex + 1;
                
                tilesArrayIndex++;
            }
        }

        // perform tile array randomization to generate new game
        // new tile array indexes same with content distribution
        randomPuzzle = UnityEngine.Random.Range(1, randomScenariousHash.Count + 1);
        // The integer Random.Range excludes its upper bound, so the pick is 1 to 10, one of the
        // stored keys; the shuffle must run before positioning so slot order decides where each
        // tile lands.
        randomizeWithPreDefinedArrays(randomPuzzle);
        
        //positioning of pieces
        tilesArrayIndex = 0;
        // Rebuilt here so its keys are the cell numbers given below.
        tilesHashtable = new Hashtable();
        
        for ( heightIndex = 0; heightIndex < HEIGHT; heightIndex++ ) {
            for ( widthIndex = 0; widthIndex < WIDTH; widthIndex++ ) {

                if (widthIndex + 1 == WIDTH && heightIndex + 1 == HEIGHT) {
                    // Reached only at the bottom-right cell, so emptySpace becomes WIDTH*HEIGHT,
                    // e.g. 9 for 3x3.
                    emptySpace = tilesArrayIndex + 1;
                    break;
                }
                
                // Column steps reduce x and row steps reduce y, so cell 2 of the 3x3 level sits at
                // x = 1.046 - 1.02 = 0.026.
                tileVector = new Vector3(START_POS_X - (widthIndex * SPACING), START_POS_Y - (heightIndex * SPACING), START_POS_Z);
                tilePiece = tilesArray[tilesArrayIndex];
                
                // Enable tile
                tilePiece.renderer.enabled = true;
                
                tilePiece.transform.position = tileVector;
                // Names are cell numbers; Update parses them back into rows and columns, and the
                // move methods rename tiles as they change cells.
                tilePiece.name = (tilesArrayIndex + 1).ToString();

                // Put in hashtable for simplicity
                tilesHashtable[ tilePiece.name ] = tilePiece;
                
                tilesArrayIndex++;
            }
        }

        puzzleData = PuzzleData.PUZZLE_DATA[puzzleId] as Hashtable;
        // The unboxing cast needs timeLimit stored as an int; Update compares it each frame
        // against the clock taken from the HUD object.
        timeLimit = (int) puzzleData["timeLimit"];
        
        gameHudScript.setPuzzleId(puzzleId);
        gameBackgroundScript.setPuzzleId(puzzleId);
        clock = (Clock) gameHudScript.gameObject.GetComponent("Clock");
        this.StartCoroutine(BlackFader.instance.fadeOut());
    }
    
    // Update is called once per frame
    public virtual void Update () {
        // Input and the time limit are only processed until WIN is set; the pending-animation and
        // wave steps further down run either way.
        if(!WIN) {
            // A tile is picked only on the press frame, while canClick allows it and no popup is
            // open.
            if (CursorUtils.ray() != null && canClick && CursorUtils.hitState() == HitState.Down && !PopupManager.isPopupActive())
            {
                // A press that hits no tile drags nothing.
                draggedObject = null;
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast((Ray)CursorUtils.ray(), out hit, 15f) && hit.collider && CursorUtils.hitState() == HitState.Down)
                {
                    // The hit object's name is looked up as a cell number, so a collider that is
                    // not a tile yields null.
                    draggedObject = tilesHashtable[hit.collider.gameObject.name] as GameObject;
                    // Returning here skips the rest of this frame's Update, including the
                    // time-limit check.
                    if (!draggedObject) return;
                    
                    // Start time when mouse is down (for click animation)
                    mouseDownTime = Time.time;

                    /* check if clicked near/adjacent to empty tile
                     * calculate the row and position on the row
                     * of clicked tile and empty tile
                     * */
                    
                    startDragX = CursorUtils.cursorPositionPx().x;
                    startDragY = CursorUtils.cursorPositionPx().y;
                    
                    tileNumb = int.Parse(draggedObject.name);
                    rowNumber = getRowNumberOnGrid(tileNumb, WIDTH);
                    // Example for 3x3, tile named 8: getRowNumberOnGrid gives row 3 and posOnRow =
                    // 8 - 2*3 = 2, so it is in column 2.
                    posOnRow = tileNumb - ((rowNumber - 1) * WIDTH);
                    
                    // The empty cell's row and column are taken now and are not recomputed after a
                    // move changes emptySpace.
                    emptyRowNumber = getRowNumberOnGrid(emptySpace, WIDTH);
                    emptyPosOnRow = emptySpace - ((emptyRowNumber - 1) * WIDTH);
                }
            }

            // While the press is held, each frame measures travel from the press point; under 10
            // pixels on both axes nothing happens.
            if (CursorUtils.hitState() == HitState.DownNoChange && draggedObject) {
                
                DHValue = startDragX - CursorUtils.cursorPositionPx().x;
                DVValue = startDragY - CursorUtils.cursorPositionPx().y;
                
                dragHorizontal = !(Mathf.Abs(DHValue) < ACTIVATE_ANIMATING_X);
                dragVertical = !(Mathf.Abs(DVValue) < ACTIVATE_ANIMATING_Y);
                if (dragHorizontal || dragVertical) {
                    
                    // Same column: the tile can only slide vertically, into an empty cell directly
                    // above or below it, with the drag pointing that way.
                    if (emptyPosOnRow == posOnRow && animating == false) {
                        
                        canClick = false;
                        
                        // Empty cell one row lower and the cursor's y dropped (DVValue > 0): slide
                        // down; the else-if below needs the opposite sign for up.
                        if (emptyRowNumber == (rowNumber + 1) && dragVertical && !(DVValue <= 0)) {
                            // Move down if empty space
                            moveDown();
                        }
                        else if (emptyRowNumber + 1 == rowNumber && dragVertical && !(DVValue >= 0)) {
                            // Move up if empty space
                            moveUp();
                        }
                        else {
                            // No matching move: input is re-enabled so a new press can pick a
                            // tile.
                            canClick = true;
                        }
                    }
                    else if (emptyRowNumber == rowNumber && animating == false) {
                        
                        canClick = false;
                        
                        // Empty cell one column right and the cursor's x grew (DHValue < 0): slide
                        // right; the else-if below needs the opposite sign for left.
                        if (emptyPosOnRow == (posOnRow + 1) && dragHorizontal && !(DHValue >= 0)) {
                            // Move right if empty space
                            moveRight();
                        }
                        else if ((emptyPosOnRow + 1) == posOnRow && dragHorizontal && !(DHValue <= 0)) {
                            // Move left if empty space
                            moveLeft();
                        }
                        else {
                            canClick = true;
                        }
                    }
                    else {
                        // A tile in neither the empty cell's row nor its column cannot move.
                        canClick = true;
                    }
                }
            } // END of Down with no change in coordinates :: x and y, value != 0

            // On release, a press shorter than 0.09 seconds counts as a click, which moves the
            // tile toward an adjacent empty cell with no direction check.
            if (CursorUtils.hitState() == HitState.Up && draggedObject) {

                // set time when mouse is up (for click animation)
                mouseUpTime = Time.time;

                if((mouseUpTime - mouseDownTime) < 0.09f) { // if mouse pressed only once (as click)

                    if (emptyPosOnRow == posOnRow && animating == false) {
                        
                        canClick = false;
                        
                        if (emptyRowNumber == (rowNumber + 1)) {
                            // Move down if empty space
                            moveDown();
                        }
                        else if (emptyRowNumber + 1 == rowNumber) {
                            // Move up if empty space
                            moveUp();
                        }
                        else {
                            canClick = true;
                        }
                    }
                    else if (emptyRowNumber == rowNumber && animating == false) {
                        
                        canClick = false;
                        
                        if (emptyPosOnRow == (posOnRow + 1)) {
                            // Move right if empty space
                            moveRight();
                        }
                        else if ((emptyPosOnRow + 1) == posOnRow) {
                            // Move left if empty space
                            moveLeft();
                        }
                        else {
                            canClick = true;
                        }
                    }
                    else {
                        // if there is animation 
                        // or if not the row of the empty cell
                        // or position of the empty cell
                        canClick = true;
                    }
                }
            }
            
            // Once the clock reaches the limit, the time-out popup is shown with 0 as its result.
            if ((timeLimit - clock.getSeconds()) <= 0) {
                WIN = true;
                cunamiStart = true;
                
                showEndGamePopup(EndGamePopupType.TimeFail, 0);
            }       
        }
        
        
        if (moveDirection != string.Empty && !animating && draggedObject) {
            // Runs on the frame a move method set a direction: moveTile sets animating at once, so
            // later frames skip both this call and new moves until endAnimation.
            moveTile(moveDirection);
        }
        
        if( WIN && !cunamiStart ) {
            // Runs once after a solved grid: stops the clock, marks the puzzle passed on the HUD,
            // then starts the wave whose end leads to the win popup.
            cunamiStart = true;
            
            clock.pauseClock();
            gameHudScript.setPuzzlePassed(true);
            puzzlePassed = true;

            startCunamiWave();
        }
    }
    
    /******
     *	Functions to move tile
     *	Triggered when a tile is dragged 
     *	to the direct empty space
     *	and following animation will be performed
     *	to the draggable tile 
     *****/
    
    private void moveUp () {
        // The tile takes the empty cell's number as its name and its old cell becomes empty; for
        // 3x3 with tile 8 below empty cell 5, the tile becomes 5 and emptySpace becomes 8.
        moveDirection = "up";
        moveStartPos = draggedObject.transform.position;
        
        //update hashtable
        previousEmptySpace = emptySpace;
        // Removing the old key before renaming keeps the empty cell without an entry.
        tilesHashtable.Remove( draggedObject.name );
        
        emptySpace = int.Parse(draggedObject.name);
        
        draggedObject.name = previousEmptySpace.ToString();
        
        tilesHashtable[ draggedObject.name ] = draggedObject;
        countMove();
    }
    
    private void moveDown () {
        // Same bookkeeping as moveUp; only the direction handed to moveTile differs.
        moveDirection = "down";
        moveStartPos = draggedObject.transform.position;
        
        //update hashtable
        previousEmptySpace = emptySpace;
        tilesHashtable.Remove( draggedObject.name );
        
        emptySpace = int.Parse(draggedObject.name);
        
        draggedObject.name = previousEmptySpace.ToString();
        
        tilesHashtable[ draggedObject.name ] = draggedObject;
        countMove();
    }
    
    private void moveRight () {
        // Same bookkeeping as moveUp, with direction "right".
        moveDirection = "right";
        moveStartPos = draggedObject.transform.position;
        
        //update hashtable
        previousEmptySpace = emptySpace;
        tilesHashtable.Remove( draggedObject.name );
        
        emptySpace = int.Parse(draggedObject.name);
        
        draggedObject.name = previousEmptySpace.ToString();
        
        tilesHashtable[ draggedObject.name ] = draggedObject;
        countMove();
    }
    
    private void moveLeft () {
        // Same bookkeeping as moveUp, with direction "left".
        moveDirection = "left";
        moveStartPos = draggedObject.transform.position;
        
        //update hashtable
        previousEmptySpace = emptySpace;
        tilesHashtable.Remove( draggedObject.name );
        
        emptySpace = int.Parse(draggedObject.name);
        
        draggedObject.name = previousEmptySpace.ToString();
        
        tilesHashtable[ draggedObject.name ] = draggedObject;
        countMove();
    }
    
    public virtual void countMove () {
        // Plays the slide sound once through this object's AudioSource, at the lower of the global
        // listener volume and that source's volume.
        float listenerVolume = AudioListener.volume;
        
        audio.PlayOneShot(slidingStones, Mathf.Min(listenerVolume, audio.volume));
    }
    
    
    /*******
     *	Startwave of cunamiwave :: z-axis change
     *	Calls all the cunami to move from 0.0 z-axis
     *	to 0.4 z-axis
     *	Callback :: endCunamiWave
     *******/
    
    public virtual void startCunamiWave () {
        // The one-second callback can fire before the lower rows finish rising; moveTilesOnZ stops
        // their tweens, so the return wave takes over from wherever they are.
        moveTilesOnZ(0.4f , "endCunamiWave", 1);
    }
    
    
    /*******
     *	Endwave of cunamiwave :: z-axis change
     *	Calls all the cunami to move from 0.4 z-axis
     *	to -0.112 z-axis
     *	Callback :: goToNextLevel
     * 	Puzzle is done!
     *******/
    
    public virtual void endCunamiWave () {
        // Returns every tile to the starting depth START_POS_Z; goToNextLevel follows a second
        // later.
        moveTilesOnZ(START_POS_Z , "goToNextLevel", 1);
    }
    
    
    /******
     *	Re arrange tiles array back 
     *	to their original index on the array
     *****/
    
    public virtual void reArrangeTilesArray () {
        int i = 0;
        
        //initialized new array
        GameObject[] newTilesArray = new GameObject[((WIDTH * HEIGHT) - 1)];
        tileBehaviour[] newTilesScripts = new tileBehaviour[((WIDTH * HEIGHT) - 1)];
        
        
        // Puts each tile back at index originalPossition - 1, so tilesArray[i] becomes the tile
        // solved into cell i + 1, e.g. the tile with originalPossition 1 goes to index 0.
        for ( i = 0; i < tilesArray.Length; i++ ) {
            //place tiles original position based on the defined possition on tileBehaviour
            newTilesArray[tilesScripts[i].originalPossition - 1] = tilesArray[i];
            newTilesScripts[tilesScripts[i].originalPossition - 1] = tilesScripts[i];
        }
        
        tilesArray = newTilesArray;
        tilesScripts = newTilesScripts;
    }
    
    
    /******
     *	Animation Function to move tiles on Z-axis
     *****/
    
    public virtual void moveTilesOnZ ( float zPos, string callBackFunction, float callBackDelay ) {
        GameObject tilePiece = null;
        int heightIndex = 0;
        int widthIndex = 0;
        float delay = 0;
        
        tilesArrayIndex = 0;
        
        // Re-sorting first makes the loop below walk tiles in solved order, one grid row at a
        // time; after a win that matches where they stand.
        reArrangeTilesArray();
        
        for ( heightIndex = 0; heightIndex < HEIGHT; heightIndex++ ) {
            for ( widthIndex = 0; widthIndex < WIDTH; widthIndex++ ) {
                
                if (widthIndex + 1 == WIDTH && heightIndex + 1 == HEIGHT) {
                    // At the bottom-right cell no tile moves; instead a tween on this object
                    // carrying only a time acts as a timer that calls the callback on this object
                    // after callBackDelay seconds.
                    if (callBackFunction != null) {
                        iTween.MoveTo(gameObject, iTween.Hash (
                            "time", 					callBackDelay,
                            "oncomplete", 				callBackFunction,
                            "onCompleteTarget",			gameObject
                        ));
                    }
                    break;
                }
                
                tilePiece = tilesArray[tilesArrayIndex];
                
                // for animation override
                iTween.Stop(tilePiece);
                
                // Each row starts 0.25 seconds after the one above and each move takes 1 second,
                // so on 3x3 the last row finishes 1.5 seconds in.
                iTween.MoveTo(tilePiece, 
                              iTween.Hash (
                    "z",						zPos,
                    "time",						1f,
                    "delay", 					delay
                )
                              );
                
                tilesArrayIndex++;
            }
            
            delay += 0.25f;
        }
    }
    
    public virtual void goToNextLevel () {
        print("YOU WIN!!!");
        
        // The popup receives the clock's seconds as the result.
        showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
    }
    
    public virtual int getRowNumberOnGrid ( int index, int gridWidth ) {
        // Returns the 1-based row of a 1-based cell number: index 5 with width 3 gives mod 2 and
        // row (5 - 2) / 3 + 1 = 2, while index 6 gives mod 0 and row 6 / 3 = 2.
        int mod = index % gridWidth;
        return mod != 0 ? ((index - mod) / gridWidth) + 1 : index / gridWidth;
    }
    
    
    /*******
     * 	Animation function for sliding Tiles
     * 	using iTween library
     *******/
    
    public virtual void moveTile (string direction) {
        animating = true;
        Vector3 draggedObjPos = draggedObject.transform.position;
        Vector3 movingVector = new Vector3();
        
        if (direction == "left") {
            // Targets are one MOVE_STEP from the move's start position on the sliding axis only; x
            // falls as columns rise, so left adds the step and right subtracts it, while up adds
            // to y and down subtracts.
            movingVector = new Vector3(moveStartPos.x + MOVE_STEP, draggedObjPos.y, draggedObjPos.z);
        }
        else if (direction == "right") {
            movingVector = new Vector3(moveStartPos.x - MOVE_STEP, draggedObjPos.y, draggedObjPos.z);
        }
        else if (direction == "down") {
            movingVector = new Vector3(draggedObjPos.x, moveStartPos.y - MOVE_STEP, draggedObjPos.z);
        }
        else if (direction == "up") {
            movingVector = new Vector3(draggedObjPos.x, moveStartPos.y + MOVE_STEP, draggedObjPos.z);
        }
        else {
            endAnimation();
        }

        // iTween calls endAnimation on this object when the 0.4-second slide ends; that call is
        // what unlocks input.
        iTween.MoveTo(draggedObject, iTween.Hash(
            "position", 		movingVector,
            "time",				ANIMATION_SPEED,
            "oncomplete",		"endAnimation",
            "onCompleteTarget",	gameObject
        ));
    }
    
    public virtual void endAnimation () {
        // Resets the move state so Update accepts new presses and moves again.
        moveDirection = string.Empty;
        canClick = true;
        animating = false;
        
        DHValue = 0;
        DVValue = 0;
        
        // The win test runs only here, after each slide finishes, so WIN is never set mid-slide.
        if (checkIfWin()) {
            WIN = true;
        }
        
        // Clearing the tile ends the current press: further drag or release frames do nothing
        // until a new press picks a tile.
        draggedObject = null;
    }
    
    public virtual bool checkIfWin () {
        int counter = 0;
        
        // The grid is solved when every tile's current cell name equals its originalPossition; the
        // first mismatch returns false, and the parallel arrays make array order irrelevant.
        for( counter = 0; counter < tilesArray.Length; counter++ ) {
            if (int.Parse(tilesArray[counter].name) != tilesScripts[counter].originalPossition) {
                return false;
            }
        }
        
        return true;
    }
    
    public virtual void randomizeWithPreDefinedArrays ( int random ) {

        // random must be a key stored in Start, and the ordering needs one entry per tile numbered
        // 1 to the tile count.
        int[] combination = randomScenariousHash[random.ToString()] as int[];
        
        int counter = 0;
        GameObject[] newTilesArray = new GameObject[((WIDTH * HEIGHT) - 1)];
        tileBehaviour[] newTilesScripts = new tileBehaviour[((WIDTH * HEIGHT) - 1)];
        int originalIndex = 0;
        
        for( counter = 0; counter < combination.Length; counter++ ) {
            originalIndex = combination[counter] - 1;
            // Slot counter receives the tile created at position combination[counter]: for 3x3
            // ordering 1, slot 0 gets tile 8, so tile 8 is placed in the top-left cell.
            newTilesArray[counter] = tilesArray[originalIndex];
            newTilesScripts[counter] = tilesScripts[originalIndex];
        }
        
        tilesArray = newTilesArray;
        tilesScripts = newTilesScripts;
    }


    
    private void showEndGamePopup(EndGamePopupType type, int result) {
        // Shared end step for time-out and win: pauses the clock, sets the passed flag on the HUD
        // and here, then asks PopupManager for this puzzle's popup using the camera named HudCam.
        clock.pauseClock();
        gameHudScript.setPuzzlePassed(true);
        puzzlePassed = true;
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showEndGamePopup(puzzleId, type, result);
    }

}
