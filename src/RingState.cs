/*
 * Serializable enum of four ring states, running from dropped to moving.
 */
using System;

[System.Serializable]
public enum RingState
{
    DROPPED = 0,
    UP_DOWN_ON_ROD = 1,
    OVER_ROD = 2,
    MOVING = 3,
}
