/*
 * Component with no fields and an empty Start callback.
 */
using UnityEngine;

[System.Serializable]
public class HUDCameraViewport : MonoBehaviour 
{		
    public void Start()
	{
	}
}
