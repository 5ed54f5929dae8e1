/*
 * Serializable enum of two event kinds plus LENGTH, whose value equals their count.
 */
using System;

[System.Serializable]
public enum MyEvents
{
    CHANGE_COLOR = 0,
    JUMP = 1,
    LENGTH = 2,
}
