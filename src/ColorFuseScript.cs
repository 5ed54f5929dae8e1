/*
 * Stores a fuse's starting position and the object currently holding it.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorFuseScript : MonoBehaviour
{
    public Vector3 initPosition;
    public GameObject positionedIn = null;
}
