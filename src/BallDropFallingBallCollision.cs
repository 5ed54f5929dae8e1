/*
 * Plays a hit sound for a falling ball and stops it dead when it lands on a floor or strikes a
 * vertical surface.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class BallDropFallingBallCollision : MonoBehaviour
{
	public bool ballOnRailway;
	public AudioClip ballHitSound;
	
	public virtual IEnumerator OnTriggerEnter( Collider other)
	{
		// Each trigger entry starts its own coroutine, so every entry plays one sound 0.35 seconds
		// later.
		yield return new WaitForSeconds(0.35f);
		audio.PlayOneShot(ballHitSound, Mathf.Min(AudioListener.volume, audio.volume));
	}
  
	public virtual void OnCollisionEnter(Collision collision)
	{
		ContactPoint contact = collision.contacts[0];
		
		// Only a mostly upward normal counts as landing: a flat floor gives y 1 and passes, while
		// anything at 0.8 or below is ignored.
		if(contact.normal.y <= 0.8f)
			return;
			
		audio.PlayOneShot(ballHitSound, Mathf.Min(AudioListener.volume, audio.volume));
		
		gameObject.rigidbody.velocity = new Vector3(0,0,0);
	}
	
	public virtual void OnCollisionExit(Collision collision)
	{
		// A separation carries no contact points.
		if(collision.contacts.Length == 0)
			return;
		ContactPoint contact = collision.contacts[0];
		
		// Continues only when the normal has a nonzero x and exactly zero y, which is a vertical
		// wall.
		if(Mathf.Abs(contact.normal.x) <= 0)
			return;
			
		if(contact.normal.y != 0)
			return;
		
		audio.PlayOneShot(ballHitSound, Mathf.Min(AudioListener.volume, audio.volume));
		
		gameObject.rigidbody.velocity = new Vector3(0,0,0);
	}
}
