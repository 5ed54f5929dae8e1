/*
 * Trigger volume that marks bolts as touching a stopper. Entering sets collideWithStopper on any
 * collider carrying BallDropBoltScript and leaving clears it; clickOnValve reads this flag to
 * refuse a row move.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BallDropStopperScript : MonoBehaviour
{
    public void OnTriggerEnter(Collider other)
    {
        BallDropBoltScript script = (BallDropBoltScript)other.gameObject.GetComponent("BallDropBoltScript");
        if (script)
            script.collideWithStopper = true;
    }

    public void OnTriggerExit(Collider other)
    {
        BallDropBoltScript script = (BallDropBoltScript)other.gameObject.GetComponent("BallDropBoltScript");
        if (script)
            script.collideWithStopper = false;
    }
}
