/*
 * Holds one bulb's color key: yell, red, purp or white.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ColorBulbScript : MonoBehaviour
{
    public string color = null;
}
