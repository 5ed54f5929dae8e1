/*
 * Holds a figure's points, clears their selection on reset and builds edge keys that do not depend
 * on direction.
 */
using System;
using UnityEngine;
[Serializable]
public class Figure : MonoBehaviour
{
    public GameObject[] points;
    public virtual void resetPoints()
    {
        for (int i = 0; i < points.Length; i++)
        {
            GameObject point = points[i];
            PointFigure pointFigure = (PointFigure)point.GetComponent(typeof(PointFigure));
            pointFigure.selected = false;
        }
    }
    /// <summary>
    /// Puts the numerically smaller id first, so ("7", "3") and ("3", "7") both give "37".
    /// </summary>
    public static string convertIDtoKey(string p1, string p2)
    {
        return int.Parse(p1) > int.Parse(p2) ? p2 + p1 : p1 + p2;
    }
}
