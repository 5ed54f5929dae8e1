/*
 * Serializable enum of three end-of-game popup kinds: win, fail, time fail.
 */
using System;

[System.Serializable]
public enum EndGamePopupType
{
    Win = 0,
    Fail = 1,
    TimeFail = 2,
}
