/*
 * Serializable enum of easing modes: none, in, out, and in-out.
 */
using System;

[System.Serializable]
public enum EaseType
{
    None = 0,
    In = 1,
    Out = 2,
    InOut = 3,
}
