/*
 * Moves two background clouds back and forth without end, and moves the sun along a named path
 * over the puzzle's time limit. The cloud loop starts in Awake: each leg of the cloud1 tween names
 * the next method as its iTween completion callback, so goToLeft and goToRight hand off to each
 * other through onGotoLeftDone and onGotoRightDone. The sun tween starts only after a puzzle id is
 * supplied, because its duration comes from that puzzle's timeLimit entry.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class GameBackgroundEffect : MonoBehaviour
{
    public GameObject cloud1;

    public GameObject cloud2;

    public GameObject sun;

    private string puzzleId;

    private Hashtable puzzleData;

    private int timeLimit;

    public virtual void Awake()
    {
        // The cloud loop needs no puzzle data, so it starts at once rather than waiting for
        // setPuzzleId.
        goToLeft();
    }

    private void goToLeft()
    {
        // Only cloud1 carries a completion callback. cloud2 uses the same 20-second linear timing,
        // so both clouds finish together and one callback restarts both. iTween sends the callback
        // name as a message to this object, so renaming onGotoLeftDone breaks the loop.
        iTween.MoveTo(this.cloud1, new Boo.Lang.Hash {
            {
                "x",
                -7
            },
            {
                "time",
                20
            },
            {
                "easetype",
                "linear"
            },
            {
                "onComplete",
                "onGotoLeftDone"
            },
            {
                "onCompleteTarget",
                gameObject
            }
        });
        iTween.MoveTo(this.cloud2, new Boo.Lang.Hash {
            {
                "x",
                7
            },
            {
                "time",
                20
            },
            {
                "easetype",
                "linear"
            }
        });
    }

    private void onGotoLeftDone()
    {
        goToRight();
    }

    private void goToRight()
    {
        // This leg returns cloud1 to x 0 and cloud2 to x 2. Its callback calls goToLeft again, so
        // one full cycle takes 40 seconds.
        iTween.MoveTo(this.cloud1, new Boo.Lang.Hash {
            {
                "x",
                0
            },
            {
                "time",
                20
            },
            {
                "easetype",
                "linear"
            },
            {
                "onComplete",
                "onGotoRightDone"
            },
            {
                "onCompleteTarget",
                gameObject
            }
        });
        iTween.MoveTo(this.cloud2, new Boo.Lang.Hash {
            {
                "x",
                2
            },
            {
                "time",
                20
            },
            {
                "easetype",
                "linear"
            }
        });
    }

    private void onGotoRightDone()
    {
        goToLeft();
    }

    public virtual void setPuzzleId(string pid)
    {
        this.puzzleId = pid;
        // The entry is coerced through the Boo runtime when it is not already a Hashtable. The
        // slide-puzzle path below casts directly instead.
        object entry = PuzzleData.PUZZLE_DATA[puzzleId];
        if (!(entry is Hashtable))
            entry = RuntimeServices.Coerce(entry, typeof(Hashtable));
        this.puzzleData = (Hashtable) entry;
        // The sun's travel time equals this value. For example, a timeLimit of 60 moves the sun
        // along the whole path in 60 seconds.
        this.timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
        startSunAnim();
    }

    public virtual void setSlidePuzzleId(string pid)
    {
        this.puzzleId = pid;
        this.puzzleData = (Hashtable) SlidePuzzleData.PUZZLE_DATA[puzzleId];
        this.timeLimit = RuntimeServices.UnboxInt32(puzzleData["timeLimit"]);
        startSunAnim();
    }

    private void startSunAnim()
    {
        // Setting movetopath to false stops iTween from adding an extra curve from the sun's
        // current position to the start of SunAnimPath.
        iTween.MoveTo(this.sun, new Boo.Lang.Hash {
            {
                "path",
                iTweenPath.GetPath("SunAnimPath")
            },
            {
                "time",
                timeLimit
            },
            {
                "easetype",
                "linear"
            },
            {
                "movetopath",
                false
            }
        });
    }
}
