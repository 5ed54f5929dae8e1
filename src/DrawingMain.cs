/*
 * Runs a figure-tracing puzzle in which the player drags across the points of a paper figure, and
 * each pair of successive points must form an edge listed in PointRelations for the current paper
 * state. Start loads the time limit, then showNext instantiates the paper prefab chosen by
 * currentState. While the pointer is down, Update starts checkCurrentPosition each frame, which
 * selects points near the cursor, places line segments and stretches a live line to the cursor.
 * Releasing the pointer, repeating an edge or joining unrelated points calls reset, which clears
 * all lines and relations, and connecting every relation wins.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
[Serializable]
public class DrawingMain : MonoBehaviour
{
    /// <summary>
    /// Cursor distance in world units within which a point is picked; a distance of exactly 1.5
    /// does not pick it.
    /// </summary>
    private float MIN_DISTANCE;
    /// <summary>
    /// World length covered by one unit of a line's X scale, used to size segments in drawLine.
    /// </summary>
    private float LINE_WIDTH;
    public GameObject paper1;
    public GameObject paper2;
    public GameObject paper3;
    public GameObject paper4;
    public GameObject paper5;
    public GameObject paper6;
    public GameObject paper7;
    public Vector3 paperPos;
    public GameObject lineGraphic;
    public GameBackgroundEffect gameBackgroundScript;
    public GameHudScript gameHudScript;
    public string puzzleId;
    private Clock clock;
    private GameObject currentPaper;
    public PaperState currentState;
    private Figure currentFigureScript;
    private GameObject firstPoint;
    private GameObject secondPoint;
    private List<GameObject> lines;
    private bool drawing;
    private bool puzzlePassed;
    private Hashtable puzzleData;
    private int timeLimit;
    /// <summary>
    /// Set when a press starts while a popup is open or after the puzzle is passed, so that press
    /// cannot draw anything until it is released.
    /// </summary>
    private bool clickOnUI;
    /// <summary>
    /// The segment currently being stretched from firstPoint to the cursor; it is added to lines
    /// only once it is placed.
    /// </summary>
    private GameObject line;
    public DrawingMain()
    {
        MIN_DISTANCE = 1.5f;
        LINE_WIDTH = 3.6f;
    }
    public virtual void Start()
    {
        StartCoroutine(BlackFader.instance.fadeOut());
        puzzleData = (Hashtable)RuntimeServices.Coerce(PuzzleData.PUZZLE_DATA[puzzleId], typeof(Hashtable));
        timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
        gameBackgroundScript.setPuzzleId(puzzleId);
        gameHudScript.setPuzzleId(puzzleId);
        clock = (Clock)gameHudScript.gameObject.GetComponent(typeof(Clock));
        lines = new List<GameObject>();
        showNext();
    }
    /// <summary>
    /// Each call instantiates a new copy of the paper for currentState, and that copy's Figure
    /// component supplies the points to trace.
    /// </summary>
    public virtual void showNext()
    {
        switch (currentState)
        {
            case PaperState.PAPER_1:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper1, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_2:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper2, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_3:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper3, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_4:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper4, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_5:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper5, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_6:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper6, paperPos, Quaternion.identity);
                break;
            case PaperState.PAPER_7:
                currentPaper = (GameObject)UnityEngine.Object.Instantiate(paper7, paperPos, Quaternion.identity);
                break;
        }
        currentFigureScript = (Figure)currentPaper.GetComponent(typeof(Figure));
    }
    public virtual void Update()
    {
        // Checked every frame until a popup opens or the puzzle is passed; showEndGamePopup sets
        // puzzlePassed, so it fires only once.
        if (!PopupManager.isPopupActive() && !puzzlePassed && timeLimit - clock.getSeconds() <= 0)
        {
            showEndGamePopup(EndGamePopupType.TimeFail, 0);
        }
        if (!PopupManager.isPopupActive() && !puzzlePassed)
        {
            // Both the press and the held states start a pass; Unity runs a coroutine up to its
            // first yield right away, so a pass finishes within the frame unless it reaches the
            // win wait.
            if (CursorUtils.hitState() != HitState.UpNoChange && CursorUtils.hitState() != HitState.Up && !clickOnUI)
            {
                StartCoroutine(checkCurrentPosition());
            }
            else if (CursorUtils.hitState() == HitState.Up)
            {
                if (clickOnUI)
                {
                    clickOnUI = false;
                }
                else if (drawing)
                {
                    reset();
                }
            }
        }
        else if (CursorUtils.hitState() == HitState.Down)
        {
            clickOnUI = true;
        }
        else if (CursorUtils.hitState() == HitState.Up)
        {
            clickOnUI = false;
        }
    }
    public virtual IEnumerator checkCurrentPosition()
    {
        // Every point is tested against the cursor; the current endpoint stays selected and cannot
        // be picked again, while the previous endpoint is unselected and can be revisited.
        for (int i = 0; i < currentFigureScript.points.Length; i++)
        {
            GameObject point = currentFigureScript.points[i];
            PointFigure pointFigure = (PointFigure)point.GetComponent(typeof(PointFigure));
            float dist = Vector3.Distance(point.transform.position, CursorUtils.cursorPosition3D(currentPaper));
            if (!(dist >= MIN_DISTANCE) && !pointFigure.selected)
            {
                drawing = true;
                pointFigure.selected = true;
                if (firstPoint == null)
                {
                    firstPoint = point;
                    line = (GameObject)UnityEngine.Object.Instantiate(lineGraphic, Vector3.zero, Quaternion.identity);
                    line.renderer.material.renderQueue = currentPaper.renderer.material.renderQueue + 1;
                }
                else
                {
                    // The key is the same in both directions, so going back along an edge that is
                    // already drawn finds it true and resets.
                    string lineId = Figure.convertIDtoKey(((PointFigure)firstPoint.GetComponent(typeof(PointFigure))).id, ((PointFigure)point.GetComponent(typeof(PointFigure))).id);
                    if (PointRelations.getRelations(currentState).ContainsKey(lineId))
                    {
                        if (!PointRelations.getRelations(currentState)[lineId])
                        {
                            drawLine(firstPoint.transform.position, point.transform.position, line, place: true);
                            PointRelations.getRelations(currentState)[lineId] = true;
                            ((PointFigure)firstPoint.GetComponent(typeof(PointFigure))).selected = false;
                            firstPoint = point;
                            // puzzlePassed is set before the one-second wait, so Update starts no
                            // further passes and no timeout while the coroutine is waiting.
                            if (PointRelations.checkAllConnected(PointRelations.getRelations(currentState)))
                            {
                                drawing = false;
                                clock.pauseClock();
                                gameHudScript.setPuzzlePassed(true);
                                puzzlePassed = true;
                                yield return new WaitForSeconds(1f);
                                showEndGamePopup(EndGamePopupType.Win, clock.getSeconds());
                                yield break;
                            }
                            else
                            {
                                line = (GameObject)UnityEngine.Object.Instantiate(lineGraphic, Vector3.zero, Quaternion.identity);
                                line.renderer.material.renderQueue = currentPaper.renderer.material.renderQueue + 1;
                            }
                        }
                        else
                        {
                            reset();
                        }
                    }
                    else
                    {
                        reset();
                    }
                }
            }
            // This runs inside the loop, so the live line is redrawn toward the cursor after each
            // point is checked.
            if (firstPoint != null)
            {
                drawLine(firstPoint.transform.position, CursorUtils.cursorPosition3D(currentPaper), line, place: false);
            }
        }
    }
    public virtual void reset()
    {
        audio.Play();
        drawing = false;
        firstPoint = null;
        secondPoint = null;
        removeLines();
        // Clearing the relations and point selections lets the same paper be traced again from
        // scratch.
        PointRelations.resetRelations(PointRelations.getRelations(currentState));
        currentFigureScript.resetPoints();
    }
    public virtual void removeLines()
    {
        for (int i = 0; i < lines.Count; i++)
        {
            GameObject drawnLine = lines[i];
            UnityEngine.Object.Destroy(drawnLine);
        }
        lines = new List<GameObject>();
        // The live line that has not been placed is destroyed as well.
        UnityEngine.Object.Destroy(line);
    }
    public virtual void drawLine(Vector3 p1, Vector3 p2, GameObject line, bool place)
    {
        // Centres the segment between the points in the x-z plane, 0.01 above paperPos.y, turns it
        // about Y and stretches its X scale; Cross(direction, right).y equals the direction's z
        // part, so the sign tells which side of the x-axis it points to. For example, p1 − p2 =
        // (0, 0, 7.2) gives angle 90, sign 1, a rotation of −90 about Y and an X scale of 7.2 /
        // 3.6 = 2.
        Vector3 position = new Vector3((p1.x + p2.x) / 2f, paperPos.y + 0.01f, (p1.z + p2.z) / 2f);
        float sign = Mathf.Sign(Vector3.Cross((p1 - p2).normalized, Vector3.right).y);
        float angle = Vector3.Angle(p1 - p2, Vector3.right);
        Quaternion rotation = Quaternion.Euler(0f, -sign * angle, 0f);
        line.transform.position = position;
        line.transform.rotation = rotation;
        float length = Vector3.Distance(p1, p2) / LINE_WIDTH;
        line.transform.localScale = new Vector3(length, 1f, 2f);
        // Only placed segments play their sound and are kept in lines for removeLines.
        if (place)
        {
            line.audio.Play();
            lines.Add(line);
        }
    }
    /// <summary>
    /// Used for both win and timeout; setting puzzlePassed here stops drawing input in Update.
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
