/*
 * Marks one figure point with its id and stroke selection.
 */
using System;
using UnityEngine;
[Serializable]
public class PointFigure : MonoBehaviour
{
    public bool selected;
    public string id;
    public PointFigure()
    {
        id = "-1";
    }
}
