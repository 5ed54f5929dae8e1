/*
 * Each frame, scrolls the renderer's material texture in the tilt direction; for example, a tilt x
 * of 0.5 moves the offset by 0.005.
 */
using Boo.Lang;
using System;
using UnityEngine;


[Serializable]
public class BackgroundEffect : MonoBehaviour
{
	
	private float SCROLL_SPEED;
	
	private Vector3 dir;
	
	public BackgroundEffect () : base()
	{
		SCROLL_SPEED = 0.01f;
	}
	
	public virtual void Update ()
	{
		dir =  TiltUtils.tiltDirection();
		
		GetComponent<Renderer>().material.mainTextureOffset = GetComponent<Renderer>().material.mainTextureOffset + new Vector2(dir.x * SCROLL_SPEED, dir.y * SCROLL_SPEED);
	}
}
