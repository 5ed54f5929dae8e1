/*
 * Serializable enum that chooses between two camera planes, XZ and XY.
 */
using System;

[System.Serializable]
public enum CameraLook
{
    XZ = 0,
    XY = 1,
}
