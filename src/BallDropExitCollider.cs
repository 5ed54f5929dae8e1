/*
 * Decides the outcome when a ball drops into the exit: the gold ball wins unless a grey ball was
 * released first, and anything else restarts the puzzle.
 */
using UnityEngine;


[System.Serializable]
public class BallDropExitCollider : MonoBehaviour
{
	public BallDropMainScript mainScript;
	public GameObject goldBall;
   	public AudioClip ballFallsIn;
	
  	public virtual void OnTriggerEnter( Collider other )
    {
    	if(goldBall == other.gameObject && !mainScript.greyBallReleased)
		{
    		mainScript.winPuzzle();
    	}
    	else
    	{
    		mainScript.failPuzzle();
    	}
    	
    	// The sound plays on both outcomes, capped at the lower of listener and source volume.
    	audio.PlayOneShot(ballFallsIn, Mathf.Min(AudioListener.volume, audio.volume));
    	
    	BallDropBallScript scr = (BallDropBallScript)other.gameObject.transform.parent.GetComponent("BallDropBallScript");
   	}
}
