/*
 * Serializable enum of four arrow directions plus NONE, which is zero.
 */
using System;

[System.Serializable]
public enum ArrowDirection
{
    NONE = 0,
    UP = 1,
    RIGHT = 2,
    DOWN = 3,
    LEFT = 4,
}
