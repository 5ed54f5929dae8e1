/*
 * Holds three text-mesh references for a puzzle info frame.
 */
using System;
using Boo;
using UnityEngine;

[Serializable]
public class PuzzleInfoFrame : MonoBehaviour
{
    public TextMesh coinsText;
    public TextMesh amountText;
    public TextMesh typeText;
}
