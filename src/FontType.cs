/*
 * Serializable enum of two font kinds, Normal and Special.
 */
using System;

[System.Serializable]
public enum FontType
{
    Normal = 0,
    Special = 1,
}
