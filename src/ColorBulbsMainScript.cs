/*
 * Runs a color-rotation puzzle of twelve bulbs arranged in three overlapping six-point wheels:
 * yellow, red and purple. Awake builds one material per color and the point list of each wheel.
 * Start shuffles two yellow, two red, two purple and six white colors onto newly spawned bulbs and
 * indexes those bulbs by position text and by name. Each arrow click shifts the colors one step
 * around its wheel, after which puzzleSolved checks the two bulbs owned by that wheel alone.
 * Success runs a short tween and then a win popup, and reaching the puzzle's time limit shows a
 * time-fail popup.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ColorBulbsMainScript : MonoBehaviour
{
    public Texture bulbTexture_white = null;
    public Texture bulbTexture_yellow = null;
    public Texture bulbTexture_red = null;
    public Texture bulbTexture_purp = null;
    public GameObject LEDPref = null;
    public GameHudScript gameHudScript = null;
    public String puzzleId = null;
    public Transform[] allLEDPoints = null;
    /// <summary>
    /// Maps each bulb name (led_0, led_1, and so on) to its ColorBulbScript, whose color string is
    /// the state that rotation and puzzleSolved read.
    /// </summary>
    public Hashtable allLEDScripts = null;
    /// <summary>
    /// Maps a point's position.ToString() text to the bulb spawned there, so the wheels' Vector3
    /// lists can find their bulbs; every point's text must therefore be distinct.
    /// </summary>
    public Hashtable allLEDHash = null;
    public GameBackgroundEffect gameBackgroundScript = null;
    public AudioClip arrowTapSound = null;
    Vector3[] yellPoints = null;
    Vector3[] redPoints = null;
    Vector3[] purpPoints = null;
    GameObject clickedHandle = null;
    GameObject clickedObject = null;
    /// <summary>
    /// Set on a win and also on a timeout; either way, Update stops taking input.
    /// </summary>
    bool win = false;
    /// <summary>
    /// Twelve entries, one per bulb point. Start shuffles them before assigning, so allLEDPoints
    /// must not hold more than twelve points.
    /// </summary>
    UnityScript.Lang.Array colorsArray = new string[] {
        "yell",
        "yell",
        "red",
        "red",
        "purp",
        "purp",
        "white",
        "white",
        "white",
        "white",
        "white",
        "white"
    };
    float alpha = 1.0F;
    Material whiteMat = null;
    Color whiteColor;
    Material yellowMat = null;
    Color yellowColor;
    Material redMat = null;
    Color redColor;
    Material purpleMat = null;
    Color purpleColor;
    Shader shader = null;
    Vector3 clickedPos;
    int diffX;
    int diffY;
    float rotZ;
    bool startGame = true;
    Clock clock = null;
    bool puzzlePassed = false;
    Hashtable puzzleData = null;
    int timeLimit = 0;

    public ColorBulbsMainScript()
    {
        whiteColor = new Color(255, 255, 255, alpha);
        yellowColor = new Color(255, 255, 0, alpha);
        redColor = new Color(255, 0, 0, alpha);
        purpleColor = new Color(168, 0, 255, alpha);
    }

    public void Awake()
    {
        // Awake runs before Start, so these materials already exist when Start calls getMaterial.
        shader = Shader.Find("Mobile/Diffuse");
        whiteMat = new Material(shader);
        whiteMat.mainTexture = bulbTexture_white;
        yellowMat = new Material(shader);
        yellowMat.mainTexture = bulbTexture_yellow;
        redMat = new Material(shader);
        redMat.mainTexture = bulbTexture_red;
        purpleMat = new Material(shader);
        purpleMat.mainTexture = bulbTexture_purp;
        // Each wheel lists six point indices in the order colors travel: yellow 0,1,5,8,7,3; red
        // 1,2,6,9,8,4; purple 4,5,9,11,10,7. Points 1, 4, 5, 7, 8 and 9 each belong to two wheels,
        // so turning one wheel also changes bulbs on another; allLEDPoints needs at least twelve
        // entries.
        yellPoints = new Vector3[6];
        yellPoints[0] = allLEDPoints[0].position;
        yellPoints[1] = allLEDPoints[1].position;
        yellPoints[2] = allLEDPoints[5].position;
        yellPoints[3] = allLEDPoints[8].position;
        yellPoints[4] = allLEDPoints[7].position;
        yellPoints[5] = allLEDPoints[3].position;
        redPoints = new Vector3[6];
        redPoints[0] = allLEDPoints[1].position;
        redPoints[1] = allLEDPoints[2].position;
        redPoints[2] = allLEDPoints[6].position;
        redPoints[3] = allLEDPoints[9].position;
        redPoints[4] = allLEDPoints[8].position;
        redPoints[5] = allLEDPoints[4].position;
        purpPoints = new Vector3[6];
        purpPoints[0] = allLEDPoints[4].position;
        purpPoints[1] = allLEDPoints[5].position;
        purpPoints[2] = allLEDPoints[9].position;
        purpPoints[3] = allLEDPoints[11].position;
        purpPoints[4] = allLEDPoints[10].position;
        purpPoints[5] = allLEDPoints[7].position;
    }

    public void Start()
    {
        int i = 0;
        GameObject newLed = null;
        ColorBulbScript colorBulbScript = null;
        allLEDScripts = new Hashtable();
        allLEDHash = new Hashtable();
        colorsArray = Utils.randomizeArray(colorsArray);
        for (i = 0; i < this.allLEDPoints.Length; i++)
        {
            newLed = (GameObject)Instantiate(LEDPref, allLEDPoints[i].position, Quaternion.identity);
            newLed.name = "led_" + i;
            newLed.renderer.material = this.getMaterial((string)colorsArray[i]);
            newLed.renderer.material.mainTexture = this.getBulbTexture((string)colorsArray[i]);
            // The key is the position text, matching the keys that the rotation methods and
            // puzzleSolved build from the wheel lists.
            allLEDHash[allLEDPoints[i].position.ToString()] = newLed;
            colorBulbScript = ((ColorBulbScript)newLed.GetComponent("ColorBulbScript"));
            allLEDScripts[newLed.name] = colorBulbScript;
            colorBulbScript.color = (String)colorsArray[i];
        }
        // The puzzle's entry in PuzzleData must exist and hold an integer timeLimit, compared in
        // Update against clock.getSeconds.
        this.puzzleData = ((Hashtable)PuzzleData.PUZZLE_DATA[puzzleId]);
        this.timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
        this.gameHudScript.setPuzzleId(puzzleId);
        this.gameBackgroundScript.setPuzzleId(puzzleId);
        this.clock = ((Clock)this.gameHudScript.gameObject.GetComponent("Clock"));
        StartCoroutine_Auto(BlackFader.instance.fadeOut());
    }

    /// <summary>
    /// Returns null for any unrecognized key.
    /// </summary>
    Texture getBulbTexture(string name)
    {
        if (name == "yell")
            return bulbTexture_yellow;
        else if (name == "red")
            return bulbTexture_red;
        else if (name == "purp")
            return bulbTexture_purp;
        else if (name == "white")
            return bulbTexture_white;
        else
            return null;
    }

    public void Update()
    {
        // Input handling and the timer check run only before a win or timeout and while no popup
        // is open.
        if (!win && this.startGame && !PopupManager.isPopupActive())
        {
            if (!RuntimeServices.EqualityOperator(CursorUtils.ray(), null))
            {
                RaycastHit raycastHit;
                raycastHit = new RaycastHit();
                // Rays reach at most 15 units.
                if (Physics.Raycast((Ray)CursorUtils.ray(), out raycastHit, 15))
                {
                    if (raycastHit.collider && CursorUtils.hitState() == HitState.Down)
                        clickedObject = raycastHit.collider.gameObject;
                    // clickedObject keeps its last value between frames, and it is acted on only
                    // while the cursor is pressed.
                    if (CursorUtils.hitState() == HitState.Down && clickedObject)
                    {
                        string name = clickedObject.name;
                        string parent = clickedObject.transform.parent.name;
                        // The arrow's parent names the wheel. A step of 1 runs
                        // rotateCounterclockwise and -1 runs rotateClockwise; purple maps left to
                        // 1, while red and yellow map left to -1.
                        if (parent == "ArrowsPurp")
                        {
                            if (name == "arrow_left")
                            {
                                this.rotateLeds(purpPoints, 1);
                            }
                            else if (name == "arrow_right")
                            {
                                this.rotateLeds(purpPoints, -1);
                            }
                        }
                        else if (parent == "ArrowsRed")
                        {
                            if (name == "arrow_left")
                            {
                                this.rotateLeds(redPoints, -1);
                            }
                            else if (name == "arrow_right")
                            {
                                this.rotateLeds(redPoints, 1);
                            }
                        }
                        else if (parent == "ArrowsYell")
                        {
                            if (name == "arrow_left")
                            {
                                this.rotateLeds(yellPoints, -1);
                            }
                            else if (name == "arrow_right")
                            {
                                this.rotateLeds(yellPoints, 1);
                            }
                        }
                    }
                }
            }
            // Checked on every active frame; for example, a timeLimit of 90 fails once the clock
            // reads 90 seconds. Setting win blocks further input, and the time-fail popup shows
            // with result 0.
            if (this.timeLimit - this.clock.getSeconds() <= 0)
            {
                this.win = true;
                this.startGame = false;
                showEndGamePopup(EndGamePopupType.TimeFail, 0);
            }
        }
    }

    /// <summary>
    /// weelPoints is one of the three wheel lists. After the shift, puzzleSolved runs, and a true
    /// result starts finalAnimation.
    /// </summary>
    public void rotateLeds(Vector3[] weelPoints, int step)
    {
        audio.PlayOneShot(arrowTapSound, Mathf.Min(AudioListener.volume, audio.volume));
        if (step > 0)
            rotateCounterclockwise(weelPoints);
        else
            rotateClockwise(weelPoints);
        this.win = puzzleSolved();
        if (win)
            finalAnimation();
    }

    /// <summary>
    /// Each point takes the color of the next point in the list, and the last point takes the first
    /// point's saved color, so [A,B,C,D,E,F] becomes [B,C,D,E,F,A]. The i == 0 branch saves the
    /// first color and then falls through to the shared copy step.
    /// </summary>
    public void rotateClockwise(Vector3[] weelPoints)
    {
        ColorBulbScript colorBulbScript = null;
        String firstLedName = null;
        String neighborLedName = null;
        GameObject led = null;
        int i = 0;
        String firstColor = null;
        for (i = 0; i < weelPoints.Length; i++)
        {
            if (i == 0)
            {
                led = (GameObject)allLEDHash[weelPoints[i].ToString()];
                firstLedName = led.name;
                colorBulbScript = (ColorBulbScript)allLEDScripts[firstLedName];
                firstColor = colorBulbScript.color;
            }
            else if (i == weelPoints.Length - 1)
            {
                led = (GameObject)allLEDHash[weelPoints[i].ToString()];
                this.changeLEDColor(led, firstColor);
                // The loop stops here, so weelPoints[i + 1] is never read past the end.
                break;
            }
            led = (GameObject)allLEDHash[weelPoints[i + 1].ToString()];
            neighborLedName = led.name;
            colorBulbScript = (ColorBulbScript)allLEDScripts[neighborLedName];
            String neighborColor = colorBulbScript.color;
            led = (GameObject)allLEDHash[weelPoints[i].ToString()];
            this.changeLEDColor(led, neighborColor);
        }
    }

    /// <summary>
    /// Mirrors rotateClockwise but walks backward: each point takes the previous point's color, and
    /// the first takes the last point's saved color, so [A,B,C,D,E,F] becomes [F,A,B,C,D,E].
    /// </summary>
    public void rotateCounterclockwise(Vector3[] weelPoints)
    {
        ColorBulbScript colorBulbScript = null;
        String firstLedName = null;
        String neighborLedName = null;
        GameObject led = null;
        int i = weelPoints.Length - 1;
        String firstColor = null;
        for (i = weelPoints.Length - 1; i > -1; i--)
        {
            if (i == weelPoints.Length - 1)
            {
                led = (GameObject)allLEDHash[weelPoints[i].ToString()];
                firstLedName = led.name;
                colorBulbScript = (ColorBulbScript)allLEDScripts[firstLedName];
                firstColor = colorBulbScript.color;
            }
            else if (i == 0)
            {
                led = (GameObject)allLEDHash[weelPoints[i].ToString()];
                this.changeLEDColor(led, firstColor);
                break;
            }
            led = (GameObject)allLEDHash[weelPoints[i - 1].ToString()];
            neighborLedName = led.name;
            colorBulbScript = (ColorBulbScript)allLEDScripts[neighborLedName];
            string neighborColor = colorBulbScript.color;
            led = (GameObject)allLEDHash[weelPoints[i].ToString()];
            this.changeLEDColor(led, neighborColor);
        }
    }

    /// <summary>
    /// Updates the stored color and the material together; puzzleSolved reads only the stored
    /// color.
    /// </summary>
    public void changeLEDColor(GameObject led, string color)
    {
        ColorBulbScript script = (ColorBulbScript)allLEDScripts[led.name];
        script.color = color;
        led.renderer.material = getMaterial(color);
    }

    /// <summary>
    /// Checks the points each wheel does not share: yellow list positions 0 and 5, red 1 and 2, and
    /// purple 3 and 4, which are allLEDPoints 0, 3, 2, 6, 11 and 10. Because exactly six bulbs are
    /// colored, a solved board leaves white on all six shared points.
    /// </summary>
    public bool puzzleSolved()
    {
        ColorBulbScript colorBulbScript = null;
        string ledName = null;
        ledName = ((GameObject)allLEDHash[yellPoints[0].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "yell")
            return false;
        ledName = ((GameObject)allLEDHash[yellPoints[5].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "yell")
            return false;
        ledName = ((GameObject)allLEDHash[redPoints[1].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "red")
            return false;
        ledName = ((GameObject)allLEDHash[redPoints[2].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "red")
            return false;
        ledName = ((GameObject)allLEDHash[purpPoints[3].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "purp")
            return false;
        ledName = ((GameObject)allLEDHash[purpPoints[4].ToString()]).name;
        colorBulbScript = (ColorBulbScript)allLEDScripts[ledName];
        if (colorBulbScript.color != "purp")
            return false;
        return true;
    }

    public Material getMaterial(string id)
    {
        if (id == "white")
            return this.whiteMat;
        else if (id == "yell")
            return this.yellowMat;
        else if (id == "red")
            return this.redMat;
        else if (id == "purp")
            return this.purpleMat;
        // Unknown ids yield null, unlike getColor, which falls back to white.
        return null;
    }

    public Color getColor(string id)
    {
        if (id == "white")
            return this.whiteColor;
        else if (id == "yell")
            return this.yellowColor;
        else if (id == "red")
            return this.redColor;
        else if (id == "purp")
            return this.purpleColor;
        return this.whiteColor;
    }

    public void finalAnimation()
    {
        // Input and the clock stop first, so the time-limit check in Update cannot fire during the
        // one-second tween.
        this.startGame = false;
        this.win = true;
        clock.pauseClock();
        gameHudScript.setPuzzlePassed(true);
        puzzlePassed = true;
        // When the one-second tween finishes, iTween calls finalAnimationEnd on this object.
        iTween.MoveTo(gameObject, new Hashtable()
        {
            { "time", 1 },
            { "oncomplete", "finalAnimationEnd" },
            { "oncompletetarget", gameObject }
           }
       );
    }

    public void finalAnimationEnd()
    {
        // The win result is the clock's elapsed seconds, read after pauseClock so it stays fixed.
        showEndGamePopup(EndGamePopupType.Win, this.clock.getSeconds());
    }

    /// <summary>
    /// Shared by the win and time-fail paths. A GameObject named HudCam with a camera must exist,
    /// and that camera is handed to PopupManager before the popup opens.
    /// </summary>
    void showEndGamePopup(EndGamePopupType type, int result)
    {
        clock.pauseClock();
        gameHudScript.setPuzzlePassed(true);
        puzzlePassed = true;
        PopupManager.instance.hudCam = GameObject.Find("HudCam").camera;
        PopupManager.instance.showEndGamePopup(puzzleId, type, result);
    }
}
