/*
 * Watches the final wheel for a win. Once its Z angular speed reaches 0.5, a 0.25 second iTween
 * schedules a second check. If the speed still holds, the main script's win coroutine starts;
 * otherwise watching resumes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GearFinalWheelScript : MonoBehaviour
{
    public GearMainScript mainScript;

    private bool startCheck = false;

    public virtual void Update()
    {
        if (!startCheck)
            if (Mathf.Abs( gameObject.rigidbody.angularVelocity.z ) >= 0.5f) // istra wheel it fall and has velocity so it can finish the game
            {
            startCheck = true;
            // The tween serves only for its delay and callback; startCheck stays set meanwhile, so
            // Update queues no more checks.
            iTween.MoveTo(gameObject, new Hashtable(){ {"time",0.25f},{"oncomplete","checkForEnoughtVelocity"},{"onCompleteTarget",gameObject} } );
            }

    }

    private void checkForEnoughtVelocity()
    {
        if (Mathf.Abs( gameObject.rigidbody.angularVelocity.z ) >= 0.5f)                 
        {
          // startCheck stays true after this, so winPuzzle is started once.
          StartCoroutine(mainScript.winPuzzle()); // win condition            
        }else startCheck = false;
    }
}
