/*
 * Serializable enum of two sliding puzzle levels, numbered from zero.
 */
using System;

[System.Serializable]
public enum SlidingPuzzleLevel
{
    LEVEL_1 = 0,
    LEVEL_2 = 1,
}
