/*
 * Spins a set of UI gears each frame about their z axis, with a per-gear direction. Nothing turns
 * on frames where this object's position falls outside the parent canvas's pixel rectangle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using U = UnityEngine;
using UnityScript.Lang;
using System.Linq;
using System.Linq.Expressions;

[Serializable]
public class GearMover : MonoBehaviour
{
    public List<U.RectTransform> GearList;
    /// <summary>
    /// Indexed in parallel with GearList and needs at least as many entries, or the loop throws.
    /// </summary>
    public List<bool> RotateClockwiseList;
    /// <summary>
    /// Degrees added or removed per frame, not scaled by frame time, so the turning rate follows
    /// the frame rate.
    /// </summary>
    public float RotationSpeed;
    public U.Canvas parentCanvas;

    public GearMover()
    {
        RotationSpeed = 1F;
    }

    public void Update()
    {
        if (!parentCanvas.pixelRect.Contains(transform.position))
        {
            return;
        }


        //Do our updatey stuff
        for (int i = 0; i < GearList.Count; i++)
        {
            if (RotateClockwiseList[i])
            {
                // A true entry lowers the z angle; false raises it.
                Vector3 EulerAngles = GearList[i].rotation.eulerAngles - new Vector3(0, 0, RotationSpeed);

                Quaternion rotat = GearList[i].rotation;
                rotat.eulerAngles = EulerAngles;
                GearList[i].rotation = rotat;
            }
            else
            {
                Vector3 EulerAngles = GearList[i].rotation.eulerAngles + new Vector3(0, 0, RotationSpeed);

                Quaternion rotat = GearList[i].rotation;
                rotat.eulerAngles = EulerAngles;
                GearList[i].rotation = rotat;
            }


        }
    }
}
