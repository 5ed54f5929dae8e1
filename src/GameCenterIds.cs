using UnityEngine;
using System.Collections;
using Boo.Lang;

/// <summary>
/// Static tables of leaderboard ids, each keyed by "total", one table per gaming service.
/// </summary>
[System.Serializable]
public class GameCenterIds : MonoBehaviour
{
    [System.NonSerialized]
    public static Hashtable GAME_CENTER_LEADERBOARD_IDS = new Hash {
        { "total", "bp_general"}
    };
    
    [System.NonSerialized]
    public static Hashtable GAME_CIRCLE_LEADERBOARD_IDS = new Hash {
        { "total", "bpam_general"}
    };
    
    /// <summary>
    /// The entries still hold placeholder strings. The slide puzzles also report to one board per
    /// difficulty.
    /// </summary>
    [System.NonSerialized]
    public static Hashtable GOOGLE_PLAY_GAME_SERVICES_IDS = new Hash {
        { "total", "YOUR_LEADERBOARD_ID"},
        { "easy", "YOUR_EASY_LEADERBOARD_ID"},
        { "medium", "YOUR_MEDIUM_LEADERBOARD_ID"},
        { "hard", "YOUR_HARD_LEADERBOARD_ID"},
        { "expert", "YOUR_EXPERT_LEADERBOARD_ID"}
    };
}
