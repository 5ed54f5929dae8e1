/*
 * Serializable enum of six ad states covering initialization and caching outcomes.
 */
using System;

[System.Serializable]
public enum AD_STATE
{
    NOT_INITIALIZED = 0,
    ERROR_INITIALIZE = 1,
    SUCCESS_INITIALIZE = 2,
    SUCCESS_CACHED = 3,
    ERROR_CACHED = 4,
    CACHING = 5,
}
