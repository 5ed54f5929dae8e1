/*
 * Serializable enum of nine falling-floor levels; LEVEL_n holds value n minus one.
 */
using System;

[System.Serializable]
public enum FallingFloorLevelState
{
    LEVEL_1 = 0,
    LEVEL_2 = 1,
    LEVEL_3 = 2,
    LEVEL_4 = 3,
    LEVEL_5 = 4,
    LEVEL_6 = 5,
    LEVEL_7 = 6,
    LEVEL_8 = 7,
    LEVEL_9 = 8,
}
