/*
 * Serializable enum of four ball outcomes: rolling, wrong hole, right hole, over hole.
 */
using System;

[System.Serializable]
public enum BallAction
{
    Rolling = 0,
    WrongHole = 1,
    RightHole = 2,
    OverHole = 3,
}
