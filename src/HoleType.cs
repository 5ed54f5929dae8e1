/*
 * Serializable enum of two hole kinds: Wrong is 0 and Right is 1.
 */
using System;

[System.Serializable]
public enum HoleType
{
    Wrong = 0,
    Right = 1,
}
