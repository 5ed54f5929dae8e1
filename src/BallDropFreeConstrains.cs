using System.Collections;
using UnityEngine;

/// <summary>
/// Trigger that releases a ball onto the runway: it unfreezes movement, blocks clicks and pauses
/// the clock.
/// </summary>
[System.Serializable]
public class BallDropFreeConstrains : MonoBehaviour
{
	public GameObject[] greyBalls; 
	public BallDropMainScript mainScript;
	public AudioClip ballFallOnRail;
  
	public virtual IEnumerator OnTriggerEnter( Collider other)
	{	
		// Only z stays frozen, so the ball can now move in x and y.
		other.gameObject.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ;//Free constrains. Go and fall
		other.gameObject.rigidbody.angularDrag = BallDropMainScript.BALL_ANGULAR_DRAG_DEFAULT;
		
		mainScript.canClick = false;
		mainScript.pauseClockForawhile = true;
		
		// Verify to greyballs
		for(int i = 0; i < greyBalls.Length; ++i)
		{
			// Releasing any grey ball marks the attempt so a later gold-ball exit counts as a
			// fail.
			if(greyBalls[i] == other.gameObject)
				mainScript.greyBallReleased = true;
		}
		
		mainScript.pauseClock();//This is to pause immidiately
		mainScript.addBallToRunwayList(other.gameObject);
		
		yield return new WaitForSeconds(1);//Some time to drop the ball. Maybe unnecesary
		audio.PlayOneShot(ballFallOnRail, Mathf.Min(AudioListener.volume, audio.volume));
   	}
  
	public virtual void OnTriggerStay( Collider other)
	{
		// Push the ball so that it falls
		other.gameObject.rigidbody.AddForce(new Vector3(-15, 0 , 15));
	}
}
