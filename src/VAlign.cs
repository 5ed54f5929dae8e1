/*
 * Serializable enum of vertical alignments; Center is 2, after Top and Bottom.
 */
using System;

[System.Serializable]
public enum VAlign
{
    Top = 0,
    Bottom = 1,
    Center = 2,
}
