/*
 * Records which fuse object is connected to this contact.
 */
using System;
using UnityEngine;

[Serializable]
public class ColorFuseContactScript : MonoBehaviour
{
    public GameObject connectedFuse = null;
}
