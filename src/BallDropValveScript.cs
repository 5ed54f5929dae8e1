/*
 * Inspector data for a clickable valve; clickOnValve reads row (1 to 4) and valve.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BallDropValveScript : MonoBehaviour
{
    public int puzzle = -1;
    public int row = -1;
    public int valve = -1;
    public bool canMoveLeft = true;
    public bool canMoveRight = true;
}
