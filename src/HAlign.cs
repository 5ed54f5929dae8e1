/*
 * Serializable enum of horizontal alignments; Center is 2, after Left and Right.
 */
using System;

[System.Serializable]
public enum HAlign
{
    Left = 0,
    Right = 1,
    Center = 2,
}
