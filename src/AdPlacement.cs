/*
 * Serializable enum of two ad placements: main menu and puzzle menu.
 */
using System;

[System.Serializable]
public enum AdPlacement
{
    MainMenu = 0,
    PuzzleMenu = 1,
}
