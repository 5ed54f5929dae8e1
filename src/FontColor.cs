/*
 * Serializable enum of five font colors, with White first at zero.
 */
using System;

[System.Serializable]
public enum FontColor
{
    White = 0,
    Grey = 1,
    Yellow = 2,
    Black = 3,
    Red = 4,
}
