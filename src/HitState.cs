/*
 * Serializable enum of up and down hit states, each with a no-change variant.
 */
using System;

[System.Serializable]
public enum HitState
{
    Up = 0,
    Down = 1,
    UpNoChange = 2,
    DownNoChange = 3,
}
