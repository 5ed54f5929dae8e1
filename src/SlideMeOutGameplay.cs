/// <summary>
/// Runs a sliding-block puzzle on a square grid: Start picks a puzzle id from the saved difficulty
/// and level, parseLevelData spawns one SlideCubeScript per cube entry, and each cube is snapped
/// onto the grid. Each frame, Update lets the player grab one cube, slide it along its single axis
/// between limits found by raycasting for neighbouring cubes, and on release or collision tween it
/// to the nearest free grid point. The shared state is the cubes array, the instance-ID lookup in
/// cubesHash and each cube's prevPosition, which marks where the next drag's limits are measured
/// from. onEndPuzzle stops input, pauses the clock and shows the win popup after a short delay.
/// </summary>
[System.Serializable]
public class SlideMeOutGameplay : UnityEngine.MonoBehaviour
{
    private float POWER;

    public UnityEngine.GameObject CUBE_H_2;

    public UnityEngine.GameObject CUBE_V_2;

    public UnityEngine.GameObject CUBE_H_3;

    public UnityEngine.GameObject CUBE_V_3;

    public UnityEngine.GameObject CUBE_H_2_TARGET;

    /// <summary>
    /// Built by parseLevelData in level-file order; isCube searches it to tell puzzle cubes apart
    /// from other colliders such as the outside bounds.
    /// </summary>
    private SlideCubeScript[] cubes;

    public GameHudScript gameHudScript;

    public string puzzleId;

    public GameBackgroundEffect gameBackgroundScript;

    public UnityEngine.AudioClip movingCube;

    public UnityEngine.GameObject gridZeroPointObj;

    public UnityEngine.GameObject background;

    /// <summary>
    /// Public so other scripts can set it; a true value makes Update snap the dragged cube as if it
    /// had been released, and endDragAndSnapObject clears it again.
    /// </summary>
    public bool collided;

    public UnityEngine.GameObject outsideLeftBound;

    public UnityEngine.GameObject outsideRightBound;

    public UnityEngine.GameObject outsideTopBound;

    public UnityEngine.GameObject outsideBottomBound;

    public UnityEngine.GameObject cube;

    private UnityEngine.GameObject draggedObject;

    private UnityEngine.Vector3 draggedObjPos;

    private Clock clock;

    /// <summary>
    /// Once true, Update ignores all input, so no cube can be grabbed after the puzzle ends.
    /// </summary>
    private bool puzzlePassed;

    private System.Collections.Hashtable puzzleData;

    private UnityEngine.Vector3 gridZeroPoint;

    private float gridWidth;

    private float gridHeight;

    private int gridColumns;

    private int gridRows;

    private UnityEngine.Vector3 fingerCoordinates;

    /// <summary>
    /// Maps GameObject instance IDs to their SlideCubeScript; calculateDraggBoundries reads each
    /// cube's prevPosition through it.
    /// </summary>
    private System.Collections.Hashtable cubesHash;

    /// <summary>
    /// Offset between the grabbed cube and the finger at grab time, added back while dragging so
    /// the cube does not jump to sit under the finger.
    /// </summary>
    private float distX;

    private float distY;

    /// <summary>
    /// Limits for the current drag along the cube's axis: x is the upper limit the cube's far edge
    /// may reach, y is the lower limit for its near edge.
    /// </summary>
    private UnityEngine.Vector2 currentDragBounds;

    private SlideCubeScript draggedObjectScript;

    public SlideMeOutGameplay()
    {
        POWER = 30;
        gridWidth = 0.543f;
        gridHeight = 0.543f;
        // The grid is 13 by 13 cells of 0.543 units; column and row indices grow toward smaller x
        // and y from gridZeroPoint (see getGridPoint).
        gridColumns = 13;
        gridRows = 13;
    }

    private void Start()
    {
        // Must be read before parseLevelData, which offsets every spawned cube from this point.
        gridZeroPoint = this.gridZeroPointObj.transform.position;
        int level = Configuration.lastPlayedPuzzleIndex(Configuration.lastPlayedDifficulty());
        int difficulty = Configuration.lastPlayedDifficulty();
        // A difficulty outside 0 to 3 leaves puzzleId at its serialized value; any stored
        // "puzzleSelected" string replaces the result on the next line either way.
        if (difficulty == 0) 
        { 
            this.puzzleId = SlidePuzzleData.PUZZLE_IDS_EASY[level];
        }
        else if (difficulty == 1) 
        { 
            this.puzzleId = SlidePuzzleData.PUZZLE_IDS_MEDIUM[level];
        }
        else if (difficulty == 2) 
        { 
            this.puzzleId = SlidePuzzleData.PUZZLE_IDS_HARD[level];
        }
        else if (difficulty == 3) 
        { 
            this.puzzleId = SlidePuzzleData.PUZZLE_IDS_EXPERT[level];
        }
        // showEndGamePopup writes this key, so once a puzzle has ended, the stored id is used here
        // rather than the one picked from difficulty and level.
        this.puzzleId = UnityEngine.PlayerPrefs.GetString("puzzleSelected", this.puzzleId);
        UnityEngine.MonoBehaviour.print(level);
        // The entry for the id is coerced to a Hashtable so parseLevelData can index it by key.
        object data = SlidePuzzleData.PUZZLE_DATA[this.puzzleId];
        if (!(data is System.Collections.Hashtable))
        {
            data = Boo.Lang.Runtime.RuntimeServices.Coerce(data, typeof(System.Collections.Hashtable));
        }
        this.puzzleData = (System.Collections.Hashtable)data;
        this.parseLevelData();
        gameHudScript.setSlidePuzzleId(this.puzzleId);
        this.gameBackgroundScript.setSlidePuzzleId(this.puzzleId);
        this.clock = (Clock)this.gameHudScript.gameObject.GetComponent("Clock");
        // Filled only after parseLevelData has built cubes, and it must be filled before any drag,
        // since calculateDraggBoundries looks up the dragged cube here.
        this.cubesHash = new System.Collections.Hashtable();
        UnityEngine.Vector3 newPos;
        newPos = new UnityEngine.Vector3();
        UnityEngine.GameObject cube = null;
        // Each cube gets a back-reference to this script and is moved to the grid point nearest
        // its spawn position, rounding both axes. Example with gridZeroPoint at (0,0) and posx 1:
        // spawn x = -1.08 - 0.56 = -1.64, column = round(1.64 / 0.543 = 3.02) = 3, so x becomes
        // -1.629.
        for (int i = 0; i < this.cubes.Length; i++)
        {
            this.cubes[i].mainScript = this;
            cube = this.cubes[i].gameObject;
            this.cubesHash[cube.GetInstanceID()] = this.cubes[i];
            newPos = this.getNearestWholeGridPoint(cube);
            cube.transform.position = newPos;
        }
        StartCoroutine_Auto(BlackFader.instance.fadeOut());
    }

    private void parseLevelData()
    {
        // A growable UnityScript array collects the cube scripts and is converted to a typed array
        // at the end.
        UnityScript.Lang.Array cubes = new UnityScript.Lang.Array();
        object levelCubesData = this.puzzleData["levelCubes"];
        if (!(levelCubesData is System.Collections.Hashtable[]))
        {
            levelCubesData = Boo.Lang.Runtime.RuntimeServices.Coerce(levelCubesData, typeof(System.Collections.Hashtable[]));
        }
        System.Collections.Hashtable[] levelCubes = (System.Collections.Hashtable[])levelCubesData;
        System.Collections.Hashtable cube = null;
        float posX;
        posX = 0f;
        float posY;
        posY = 0f;
        UnityEngine.GameObject newCube = null;
        for (int i = 0; i < levelCubes.Length; i++)
        {
            cube = levelCubes[i];
            // Level coordinates are scaled by -1.08, so larger posx and posy values place cubes at
            // smaller x and y, then shifted by the grid origin and by -0.56. These are only rough
            // spawn points; Start snaps them to exact grid points afterwards.
            posX = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(cube["posx"]);
            posY = Boo.Lang.Runtime.RuntimeServices.UnboxSingle(cube["posy"]);
            posX *= -1.08f;
            posY *= -1.08f;
            posX += this.gridZeroPoint.x;
            posY += this.gridZeroPoint.y;
            posX -= 0.56f;
            posY -= 0.56f;
            // Any type other than "h" is treated as vertical, and any size other than 2 as size 3;
            // the target cube is only recognised for horizontal size-2 entries.
            if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cube["type"], "h"))
            {
                if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cube["size"], 2))
                {
                    if (Boo.Lang.Runtime.RuntimeServices.ToBool(cube["isTarget"]))
                    {
                        UnityEngine.MonoBehaviour.print("h2_target");
                        newCube = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.CUBE_H_2_TARGET, new UnityEngine.Vector3(posX, posY, this.gridZeroPoint.z), UnityEngine.Quaternion.identity);
                    }
                    else
                    {
                        UnityEngine.MonoBehaviour.print("h2");
                        newCube = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.CUBE_H_2, new UnityEngine.Vector3(posX, posY, this.gridZeroPoint.z), UnityEngine.Quaternion.identity);
                    }
                }
                else
                {
                    UnityEngine.MonoBehaviour.print("h3");
                    newCube = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.CUBE_H_3, new UnityEngine.Vector3(posX, posY, this.gridZeroPoint.z), UnityEngine.Quaternion.identity);
                }
            }
            else if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(cube["size"], 2))
            {
                UnityEngine.MonoBehaviour.print("v2");
                newCube = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.CUBE_V_2, new UnityEngine.Vector3(posX, posY, this.gridZeroPoint.z), UnityEngine.Quaternion.identity);
            }
            else
            {
                UnityEngine.MonoBehaviour.print("v3");
                newCube = (UnityEngine.GameObject)UnityEngine.Object.Instantiate((UnityEngine.Object)this.CUBE_V_3, new UnityEngine.Vector3(posX, posY, this.gridZeroPoint.z), UnityEngine.Quaternion.identity);
            }
            // Each prefab is a wrapper whose CubePrefab component names the real cube child. The
            // child is detached before the wrapper is destroyed so it survives as a top-level
            // object, and only that child's SlideCubeScript is kept.
            CubePrefab cubePrefab = (CubePrefab)newCube.GetComponent(typeof(CubePrefab));
            UnityEngine.GameObject child = cubePrefab.child;
            child.transform.parent = null;
            UnityEngine.Object.Destroy(newCube);
            SlideCubeScript slideCube = (SlideCubeScript)child.GetComponent(typeof(SlideCubeScript));
            // The isTarget flag also sets latch on the kept cube, whatever its type and size.
            if (Boo.Lang.Runtime.RuntimeServices.ToBool(cube["isTarget"]))
            {
                slideCube.latch = true;
            }
            cubes.Push(slideCube);
        }
        this.cubes = (SlideCubeScript[])cubes.ToBuiltin(typeof(SlideCubeScript));
    }

    public virtual void Update()
    {
        // Input is handled only while the puzzle is unsolved and no popup is open.
        if (!this.puzzlePassed && !PopupManager.isPopupActive())
        {
            UnityEngine.RaycastHit hit;
            // A new grab is possible only when no cube is held. The cursor ray must hit a collider
            // within 15 units on the press frame (HitState.Down), and that collider must belong to
            // a puzzle cube.
            if (this.draggedObject == null && !Boo.Lang.Runtime.RuntimeServices.EqualityOperator(CursorUtils.ray(), null))
            {
                hit = new UnityEngine.RaycastHit();
                if (UnityEngine.Physics.Raycast((UnityEngine.Ray)CursorUtils.ray(), out hit, 15f) && hit.collider && CursorUtils.hitState() == HitState.Down && this.isCube(hit.collider.gameObject))
                {
                    this.fingerCoordinates = CursorUtils.cursorPosition3D(this.background);
                    this.draggedObject = hit.collider.gameObject;
                    this.draggedObjectScript = (SlideCubeScript)this.draggedObject.GetComponent("SlideCubeScript");
                    // A zero prevPosition counts as unset and is replaced by the cube's current
                    // position, because calculateDraggBoundries measures the cube's row or column
                    // from prevPosition.
                    if (this.draggedObjectScript.prevPosition == UnityEngine.Vector3.zero)
                    {
                        this.draggedObjectScript.prevPosition = this.draggedObject.transform.position;
                    }
                    // The limits are computed once per grab from the other cubes' positions at
                    // that moment, and are not updated while the drag lasts.
                    this.currentDragBounds = this.calculateDraggBoundries(this.draggedObject);
                    this.distX = this.draggedObject.transform.position.x - this.fingerCoordinates.x;
                    this.distY = this.draggedObject.transform.position.y - this.fingerCoordinates.y;
                }
            }
            UnityEngine.Vector3 destination;
            float newX;
            float newY;
            // Because && binds tighter than ||, this reads as (held and released) or (held and
            // collided); either ends the drag.
            if (this.draggedObject && CursorUtils.hitState() == HitState.Up || this.draggedObject && this.collided)
            {
                // prevPosition takes the snap target right away, before the 0.25 s tween finishes,
                // so the next drag of this cube measures from its final grid position.
                destination = this.getNearestGridPoint(this.draggedObject);
                this.draggedObjectScript = (SlideCubeScript)this.draggedObject.GetComponent("SlideCubeScript");
                this.draggedObjectScript.prevPosition = destination;
                UnityEngine.GameObject movedObject = this.draggedObject;
                System.Collections.Hashtable tweenArgs = new Boo.Lang.Hash();
                tweenArgs.Add("position", destination);
                tweenArgs.Add("time", 0.25f);
                tweenArgs.Add("islocal", false);
                iTween.MoveTo(movedObject, tweenArgs);
                // Clearing draggedObject here, while the tween is still running, means the same
                // frame cannot also run the drag branch below.
                this.endDragAndSnapObject();
            }
            else if (this.draggedObject && CursorUtils.hitState() == HitState.DownNoChange)
            {
                this.fingerCoordinates = CursorUtils.cursorPosition3D(this.background);
                destination = this.draggedObject.transform.position;
                newX = 0f;
                newY = 0f;
                // The test is on the GameObject name, so horizontal cubes must be named exactly
                // "Cube_H" and vertical ones "Cube_V"; any other name is never moved. The far edge
                // (centre plus extent) is clamped to the upper limit, then the near edge to the
                // lower one. If the gap is narrower than the cube, the second clamp decides.
                if (this.draggedObject.gameObject.name == "Cube_H")
                {
                    newX = this.fingerCoordinates.x + this.distX;
                    if (!(newX + this.draggedObject.collider.bounds.extents.x <= this.currentDragBounds.x))
                    {
                        newX = this.currentDragBounds.x - this.draggedObject.collider.bounds.extents.x;
                    }
                    if (!(newX - this.draggedObject.collider.bounds.extents.x >= this.currentDragBounds.y))
                    {
                        newX = this.currentDragBounds.y + this.draggedObject.collider.bounds.extents.x;
                    }
                    this.draggedObject.transform.position = new UnityEngine.Vector3(newX, destination.y, destination.z);
                }
                if (this.draggedObject.gameObject.name == "Cube_V")
                {
                    newY = this.fingerCoordinates.y + this.distY;
                    if (!(newY + this.draggedObject.collider.bounds.extents.y <= this.currentDragBounds.x))
                    {
                        newY = this.currentDragBounds.x - this.draggedObject.collider.bounds.extents.y;
                    }
                    if (!(newY - this.draggedObject.collider.bounds.extents.y >= this.currentDragBounds.y))
                    {
                        newY = this.currentDragBounds.y + this.draggedObject.collider.bounds.extents.y;
                    }
                    this.draggedObject.transform.position = new UnityEngine.Vector3(destination.x, newY, destination.z);
                }
            }
        }
    }

    /// <summary>
    /// Resets the drag state and plays the move sound once through this object's AudioSource, so
    /// the next press can pick a new cube.
    /// </summary>
    private void endDragAndSnapObject()
    {
        this.draggedObject = null;
        this.audio.PlayOneShot(this.movingCube);
        this.collided = false;
    }

    /// <summary>
    /// Compares instance IDs in a linear scan over cubes, so it costs one pass per call; it is also
    /// run for every raycast hit in checkHits.
    /// </summary>
    private bool isCube(UnityEngine.GameObject obj)
    {
        int i;
        i = 0;
        SlideCubeScript s = null;
        UnityEngine.GameObject go = null;
        for (i = 0; i < this.cubes.Length; i++)
        {
            s = this.cubes[i];
            go = s.gameObject;
            if (obj.GetInstanceID() == go.GetInstanceID())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Finds where a released cube should land: it keeps the cube's row (horizontal) or column
    /// (vertical), collects the grid points where the whole cube fits inside the drag limits, and
    /// picks the one closest along the movement axis. The `!(gap &gt; nearestGap)` test means ties
    /// go to the later point. If no point fits, the result on that axis is 0, and for a name that
    /// is neither "Cube_H" nor "Cube_V" the whole result is the zero vector.
    /// </summary>
    private UnityEngine.Vector3 getNearestGridPoint(UnityEngine.GameObject obj)
    {
        float valX = obj.transform.position.x;
        UnityEngine.Vector2 pos;
        UnityEngine.Vector3 position;
        int col;
        int row;
        int i;
        int j;
        System.Collections.Generic.List<UnityEngine.Vector2> availableGridPoints;
        UnityEngine.Vector2 gridPoint;
        UnityEngine.Vector2 nearestGridPoint;
        float nearestGap;
        float gap;
        UnityEngine.Vector3 result;
        UnityEngine.Vector2 bounds;
        float valY = obj.transform.position.y;
        pos = new UnityEngine.Vector2(valX, valY);
        position = obj.transform.position;
        // Column and row come from the cube's current position, while the limits on the next step
        // come from prevPosition, so a cube dragged back to its start row gives matching values.
        col = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.x - pos.x) / this.gridWidth);
        row = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.y - pos.y) / this.gridHeight);
        i = 0;
        availableGridPoints = new System.Collections.Generic.List<UnityEngine.Vector2>();
        gridPoint = new UnityEngine.Vector2();
        nearestGridPoint = new UnityEngine.Vector2();
        nearestGap = 10000f;
        gap = 0f;
        result = new UnityEngine.Vector3();
        // Recomputed at release, so cubes that were moved in the meantime are taken into account.
        bounds = this.calculateDraggBoundries(obj);
        if (obj.name == "Cube_H")
        {
            for (i = 0; i < this.gridColumns; i++)
            {
                gridPoint = this.getGridPoint(i, row);
                if (this.canSnap(bounds, gridPoint, obj))
                {
                    availableGridPoints.Add(gridPoint);
                }
            }
            for (j = 0; j < availableGridPoints.Count; j++)
            {
                gridPoint = availableGridPoints[j];
                gap = UnityEngine.Mathf.Abs(pos.x - gridPoint.x);
                if (!(gap > nearestGap))
                {
                    nearestGap = gap;
                    nearestGridPoint = gridPoint;
                }
            }
            result = new UnityEngine.Vector3(nearestGridPoint.x, position.y, position.z);
        }
        if (obj.name == "Cube_V")
        {
            for (i = 0; i < this.gridRows; i++)
            {
                gridPoint = this.getGridPoint(col, i);
                if (this.canSnap(bounds, gridPoint, obj))
                {
                    availableGridPoints.Add(gridPoint);
                }
            }
            for (j = 0; j < availableGridPoints.Count; j++)
            {
                gridPoint = availableGridPoints[j];
                gap = UnityEngine.Mathf.Abs(pos.y - gridPoint.y);
                if (!(gap > nearestGap))
                {
                    nearestGap = gap;
                    nearestGridPoint = gridPoint;
                }
            }
            result = new UnityEngine.Vector3(position.x, nearestGridPoint.y, position.z);
        }
        return result;
    }

    /// <summary>
    /// Rounds both axes to the nearest cell, with no checks against other cubes; it is used only to
    /// align freshly spawned cubes.
    /// </summary>
    private UnityEngine.Vector3 getNearestWholeGridPoint(UnityEngine.GameObject obj)
    {
        UnityEngine.Vector3 result;
        result = new UnityEngine.Vector3();
        UnityEngine.Vector3 position = obj.transform.position;
        int col = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.x - position.x) / this.gridWidth);
        int row = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.y - position.y) / this.gridHeight);
        result = this.getGridPoint(col, row);
        result.z = position.z;
        return result;
    }

    /// <summary>
    /// A point is accepted only if a copy of the cube centred there lies entirely within the
    /// limits, meaning its centre plus extent is at most bounds.x and its centre minus extent is at
    /// least bounds.y. For example, with half-width 0.543 and limits (2, -1), centre 1.5 is
    /// rejected because 2.043 &gt; 2.
    /// </summary>
    private bool canSnap(UnityEngine.Vector2 bounds, UnityEngine.Vector2 pos, UnityEngine.GameObject obj)
    {
        float width = obj.collider.bounds.extents.x;
        float height = obj.collider.bounds.extents.y;
        if (obj.name == "Cube_H")
        {
            float ghostMax = pos.x + width;
            float ghostMin = pos.x - width;
            if (!(bounds.x >= ghostMax))
            {
                return false;
            }
            if (!(bounds.y <= ghostMin))
            {
                return false;
            }
        }
        else
        {
            float ghostMax = pos.y + height;
            float ghostMin = pos.y - height;
            if (!(bounds.x >= ghostMax))
            {
                return false;
            }
            if (!(bounds.y <= ghostMin))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Starts from the edges of the outside bound colliders and narrows the range to the nearest
    /// cube on each side. Along the dragged cube's row (or column, taken from prevPosition), it
    /// probes each of the 13 cells with two camera rays passing 0.1 units either side of the cell
    /// centre at depth 2.3. Probing just off-centre on both sides also catches cubes whose edges
    /// sit on the line.
    /// </summary>
    private UnityEngine.Vector2 calculateDraggBoundries(UnityEngine.GameObject obj)
    {
        UnityEngine.Vector2 result;
        result = new UnityEngine.Vector2();
        object cubeEntry = this.cubesHash[obj.GetInstanceID()];
        if (!(cubeEntry is SlideCubeScript))
        {
            cubeEntry = Boo.Lang.Runtime.RuntimeServices.Coerce(cubeEntry, typeof(SlideCubeScript));
        }
        SlideCubeScript currentScript = (SlideCubeScript)cubeEntry;
        int col = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.x - currentScript.prevPosition.x) / this.gridWidth);
        int row = UnityEngine.Mathf.RoundToInt((this.gridZeroPoint.y - currentScript.prevPosition.y) / this.gridHeight);
        int i;
        i = 0;
        UnityEngine.Vector2 gridPoint;
        gridPoint = new UnityEngine.Vector2();
        UnityEngine.Vector3 gridPoint3D;
        gridPoint3D = new UnityEngine.Vector3();
        UnityEngine.Vector3 rayCheckPos;
        rayCheckPos = new UnityEngine.Vector3();
        UnityEngine.Ray lowerRay;
        lowerRay = new UnityEngine.Ray();
        UnityEngine.Ray upperRay;
        upperRay = new UnityEngine.Ray();
        if (obj.name == "Cube_H")
        {
            // For horizontal cubes the upper limit starts at the min x of outsideLeftBound and the
            // lower limit at the max x of outsideRightBound, matching the grid's axis that grows
            // toward smaller x.
            result.x = this.outsideLeftBound.collider.bounds.min.x;
            result.y = this.outsideRightBound.collider.bounds.max.x;
            for (i = 0; i < this.gridColumns; i++)
            {
                gridPoint = this.getGridPoint(i, row);
                gridPoint3D = new UnityEngine.Vector3(gridPoint.x, gridPoint.y, 2.3f);
                rayCheckPos = gridPoint3D;
                rayCheckPos.y -= 0.1f;
                // The world point is turned into a screen point and back into a ray from the main
                // camera, so the probe follows the camera's line of sight rather than a fixed
                // direction.
                lowerRay = UnityEngine.Camera.mainCamera.ScreenPointToRay(UnityEngine.Camera.mainCamera.WorldToScreenPoint(rayCheckPos));
                result = this.checkHits(obj, lowerRay, result);
                rayCheckPos = gridPoint3D;
                rayCheckPos.y += 0.1f;
                upperRay = UnityEngine.Camera.mainCamera.ScreenPointToRay(UnityEngine.Camera.mainCamera.WorldToScreenPoint(rayCheckPos));
                result = this.checkHits(obj, upperRay, result);
            }
        }
        else if (obj.name == "Cube_V")
        {
            result.x = this.outsideTopBound.collider.bounds.min.y;
            result.y = this.outsideBottomBound.collider.bounds.max.y;
            for (i = 0; i < this.gridRows; i++)
            {
                gridPoint = this.getGridPoint(col, i);
                gridPoint3D = new UnityEngine.Vector3(gridPoint.x, gridPoint.y, 2.3f);
                rayCheckPos = gridPoint3D;
                rayCheckPos.x -= 0.1f;
                lowerRay = UnityEngine.Camera.mainCamera.ScreenPointToRay(UnityEngine.Camera.mainCamera.WorldToScreenPoint(rayCheckPos));
                result = this.checkHits(obj, lowerRay, result);
                rayCheckPos = gridPoint3D;
                rayCheckPos.x += 0.1f;
                upperRay = UnityEngine.Camera.mainCamera.ScreenPointToRay(UnityEngine.Camera.mainCamera.WorldToScreenPoint(rayCheckPos));
                result = this.checkHits(obj, upperRay, result);
            }
        }
        return result;
    }

    /// <summary>
    /// Folds every hit cube other than the dragged one into the running limits; hits on non-cube
    /// colliders such as the background or the outside bounds are ignored. Only colliders within 15
    /// units along the ray count.
    /// </summary>
    private UnityEngine.Vector2 checkHits(UnityEngine.GameObject obj, UnityEngine.Ray ray, UnityEngine.Vector2 bounds)
    {
        int i = 0;
        UnityEngine.Vector2 result = bounds;
        UnityEngine.GameObject go = null;
        UnityEngine.RaycastHit hit;
        hit = new UnityEngine.RaycastHit();
        UnityEngine.RaycastHit[] hits = UnityEngine.Physics.RaycastAll(ray, 15f);
        if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(hits, null))
        {
            for (i = 0; i < hits.Length; i++)
            {
                hit = hits[i];
                go = hit.collider.gameObject;
                if (this.isCube(go) && go.GetInstanceID() != obj.GetInstanceID())
                {
                    result = this.updateBounds(go, obj, result);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Sorts a neighbour to one side by comparing centres: one with a larger centre coordinate can
    /// only lower the upper limit, to its min edge; one with an equal or smaller centre can only
    /// raise the lower limit, to its max edge. Example: dragged cube at x 0, neighbour at x 1.2
    /// with min x 0.66 and upper limit 3, so the upper limit becomes 0.66.
    /// </summary>
    private UnityEngine.Vector2 updateBounds(UnityEngine.GameObject hitObj, UnityEngine.GameObject obj, UnityEngine.Vector2 _bounds)
    {
        UnityEngine.Vector2 result = new UnityEngine.Vector2(_bounds.x, _bounds.y);
        UnityEngine.Vector3 hitMin;
        hitMin = new UnityEngine.Vector3();
        UnityEngine.Vector3 hitMax;
        hitMax = new UnityEngine.Vector3();
        if (obj.name == "Cube_H")
        {
            if (!(hitObj.transform.position.x <= obj.transform.position.x))
            {
                hitMin = hitObj.collider.bounds.min;
                if (!(hitMin.x >= result.x))
                {
                    result.x = hitMin.x;
                }
            }
            else
            {
                hitMax = hitObj.collider.bounds.max;
                if (!(hitMax.x <= result.y))
                {
                    result.y = hitMax.x;
                }
            }
        }
        else if (!(hitObj.transform.position.y <= obj.transform.position.y))
        {
            hitMin = hitObj.collider.bounds.min;
            if (!(hitMin.y >= result.x))
            {
                result.x = hitMin.y;
            }
        }
        else
        {
            hitMax = hitObj.collider.bounds.max;
            if (!(hitMax.y <= result.y))
            {
                result.y = hitMax.y;
            }
        }
        return result;
    }

    public virtual UnityEngine.Vector2 getGridPoint(int column, int row)
    {
        // Example: column 2, row 0 with gridZeroPoint (0,0) gives (-1.086, 0); the z coordinate is
        // left to the caller.
        return new UnityEngine.Vector2(this.gridZeroPoint.x - (float)column * this.gridWidth, this.gridZeroPoint.y - (float)row * this.gridHeight);
    }

    /// <summary>
    /// Runs as a coroutine. Setting puzzlePassed stops Update at once, and the 0.5 s wait comes
    /// before the popup gets the elapsed whole seconds from the paused clock.
    /// </summary>
    public virtual System.Collections.IEnumerator onEndPuzzle()
    {
        UnityEngine.MonoBehaviour.print("on end puzzle");
        this.clock.pauseClock();
        this.gameHudScript.setPuzzlePassed(true);
        this.puzzlePassed = true;
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.showEndGamePopup(EndGamePopupType.Win, this.clock.getSeconds());
    }

    /// <summary>
    /// Stores the puzzle id under "puzzleSelected", which Start reads back on the next load. The
    /// clock pause and passed flags are set again here, so this method does not depend on
    /// onEndPuzzle having run first.
    /// </summary>
    private void showEndGamePopup(EndGamePopupType type, int result)
    {
        UnityEngine.PlayerPrefs.SetString("puzzleSelected", this.puzzleId);
        this.clock.pauseClock();
        this.gameHudScript.setPuzzlePassed(true);
        this.puzzlePassed = true;
        this.unlockNextLevel();
        // The popup manager is given the camera named "HudCam" just before it shows the slide end
        // popup.
        PopupManager.instance.hudCam = Utils.getCamera("HudCam");
        PopupManager.instance.showSlideEndGamePopup(type, result);
    }

    private void unlockNextLevel()
    {
        string[] puzzleIds = null;
        // Chooses the id list that matches the saved difficulty, using the same 0 to 3 mapping as
        // Start.
        int difficulty = Configuration.lastPlayedDifficulty();
        if (difficulty == 0) 
        { 
            puzzleIds = SlidePuzzleData.PUZZLE_IDS_EASY;
        }
        else if (difficulty == 1) 
        { 
            puzzleIds = SlidePuzzleData.PUZZLE_IDS_MEDIUM;
        }
        else if (difficulty == 2) 
        { 
            puzzleIds = SlidePuzzleData.PUZZLE_IDS_HARD;
        }
        else if (difficulty == 3) 
        { 
            puzzleIds = SlidePuzzleData.PUZZLE_IDS_EXPERT;
        }
    }
}
