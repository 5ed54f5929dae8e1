/*
 * Keeps one static table per paper figure (seven in all), mapping two-digit pair keys to a flag
 * that starts false. Awake fills each table with its fixed key set; getRelations picks the table
 * for a PaperState, checkAllConnected reports whether every flag in it is true, and resetRelations
 * sets them all back to false. The tables are static, so every instance and caller shares one copy
 * of them, and they hold no keys until Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PointRelations : MonoBehaviour
{
    /// <summary>
    /// Each key is two digits with the smaller one first, for example "35" pairs 3 with 5. Each
    /// figure's tables use digits up to that figure's highest point number.
    /// </summary>
    public static Dictionary<string, bool> pointRelFigure1 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure2 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure3 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure4 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure5 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure6 = new Dictionary<string, bool>();
    public static Dictionary<string, bool> pointRelFigure7 = new Dictionary<string, bool>();

    /// <summary>
    /// Writing by indexer instead of Add means a repeated Awake, such as from a second instance,
    /// overwrites existing keys with false and does not throw on duplicates. Any second Awake
    /// therefore also clears all progress in the shared tables.
    /// </summary>
    public virtual void Awake()
    {
        pointRelFigure1["12"] = false;
        pointRelFigure1["13"] = false;
        pointRelFigure1["14"] = false;
        pointRelFigure1["23"] = false;
        pointRelFigure1["24"] = false;
        pointRelFigure1["34"] = false;
        pointRelFigure1["35"] = false;
        pointRelFigure1["45"] = false;

        pointRelFigure2["12"] = false;
        pointRelFigure2["13"] = false;
        pointRelFigure2["14"] = false;
        pointRelFigure2["15"] = false;
        pointRelFigure2["23"] = false;
        pointRelFigure2["24"] = false;
        pointRelFigure2["25"] = false;
        pointRelFigure2["34"] = false;
        pointRelFigure2["35"] = false;
        pointRelFigure2["45"] = false;

        pointRelFigure3["12"] = false;
        pointRelFigure3["14"] = false;
        pointRelFigure3["15"] = false;
        pointRelFigure3["16"] = false;
        pointRelFigure3["23"] = false;
        pointRelFigure3["25"] = false;
        pointRelFigure3["26"] = false;
        pointRelFigure3["34"] = false;
        pointRelFigure3["35"] = false;
        pointRelFigure3["36"] = false;
        pointRelFigure3["45"] = false;
        pointRelFigure3["46"] = false;
        pointRelFigure3["56"] = false;

        // Insertion order here is not sorted ("25" comes after "47"), which does not affect
        // lookups by key. The figure has ten keys.
        pointRelFigure4["12"] = false;
        pointRelFigure4["16"] = false;
        pointRelFigure4["23"] = false;
        pointRelFigure4["26"] = false;
        pointRelFigure4["34"] = false;
        pointRelFigure4["45"] = false;
        pointRelFigure4["47"] = false;
        pointRelFigure4["25"] = false;
        pointRelFigure4["56"] = false;
        pointRelFigure4["67"] = false;

        pointRelFigure5["12"] = false;
        pointRelFigure5["15"] = false;
        pointRelFigure5["23"] = false;
        pointRelFigure5["26"] = false;
        pointRelFigure5["34"] = false;
        pointRelFigure5["35"] = false;
        pointRelFigure5["37"] = false;
        pointRelFigure5["46"] = false;
        pointRelFigure5["47"] = false;

        pointRelFigure6["12"] = false;
        pointRelFigure6["17"] = false;
        pointRelFigure6["23"] = false;
        pointRelFigure6["25"] = false;
        pointRelFigure6["27"] = false;
        pointRelFigure6["34"] = false;
        pointRelFigure6["38"] = false;
        pointRelFigure6["45"] = false;
        pointRelFigure6["48"] = false;
        pointRelFigure6["56"] = false;
        pointRelFigure6["58"] = false;
        pointRelFigure6["67"] = false;
        pointRelFigure6["78"] = false;

        pointRelFigure7["12"] = false;
        pointRelFigure7["15"] = false;
        pointRelFigure7["16"] = false;
        pointRelFigure7["18"] = false;
        pointRelFigure7["23"] = false;
        pointRelFigure7["27"] = false;
        pointRelFigure7["28"] = false;
        pointRelFigure7["37"] = false;
        pointRelFigure7["46"] = false;
        pointRelFigure7["47"] = false;
        pointRelFigure7["56"] = false;
        pointRelFigure7["68"] = false;
        pointRelFigure7["78"] = false;
    }

    /// <summary>
    /// Returns the shared table itself, not a copy, so a caller that sets a flag through it changes
    /// what checkAllConnected later sees. A PaperState value with no matching case leaves dict
    /// null, and null is returned.
    /// </summary>
    public static Dictionary<string, bool> getRelations(PaperState paper)
    {
        Dictionary<string, bool> dict = null;
        switch (paper)
        {
            case PaperState.PAPER_1:
                dict = pointRelFigure1;
                break;
            case PaperState.PAPER_2:
                dict = pointRelFigure2;
                break;
            case PaperState.PAPER_3:
                dict = pointRelFigure3;
                break;
            case PaperState.PAPER_4:
                dict = pointRelFigure4;
                break;
            case PaperState.PAPER_5:
                dict = pointRelFigure5;
                break;
            case PaperState.PAPER_6:
                dict = pointRelFigure6;
                break;
            case PaperState.PAPER_7:
                dict = pointRelFigure7;
                break;
        }
        return dict;
    }

    public static bool checkAllConnected(Dictionary<string, bool> dict)
    {
        bool allConnected = true;
        // Returns false at the first false flag without scanning the rest. An empty table returns
        // true because the loop body never runs.
        foreach (string key in dict.Keys)
        {
            if (!dict[key])
            {
                allConnected = false;
                break;
            }
        }
        return allConnected;
    }

    public static void resetRelations(Dictionary<string, bool> dict)
    {
        // The keys are first copied into a list so that the second loop writes values while
        // enumerating the list, not the dictionary it is changing.
        List<string> keyList = new List<string>();
        foreach (string key in dict.Keys)
        {
            keyList.Add(key);
        }
        foreach (string key in keyList)
        {
            // Only existing keys are overwritten, and none are added or removed, so the key set
            // built in Awake stays the same across resets.
            dict[key] = false;
        }
    }
}
