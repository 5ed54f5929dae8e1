using System;

/// <summary>
/// Whether ServerTime knows the time; ConnectionFailed is the default, so the time is unknown until a
/// server has answered.
/// </summary>
[System.Serializable]
public enum CONNECTION_STATE
{
    ConnectionFailed = 0,
    Connected = 1,
}
