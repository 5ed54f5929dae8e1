/*
 * Serializable enum of two puzzle kinds, Timed and Moves.
 */
using System;

[System.Serializable]
public enum PuzzleType
{
    Timed = 0,
    Moves = 1,
}
