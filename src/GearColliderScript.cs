/*
 * When this trigger meets an object with one of the listed gear names, it reports a misplaced
 * wheel to the main script and stops this body's spin. If the other object is wheelFinal, it also
 * freezes that body.
 */
using UnityEngine;

[System.Serializable]
public class GearColliderScript : MonoBehaviour
{
    public GearMainScript mainScript;

    public virtual void OnTriggerEnter(Collider collider)
    {
        GameObject go = collider.gameObject;
        if (go.name == "smallWheel" || go.name == "middleWheel" || go.name == "bigWheel" || go.name == "wheelFinal" || go.name == "wheelStart")
        {
        mainScript.wrongPlacedWheel();
        rigidbody.angularVelocity = Vector3.zero;
        if (go.name == "wheelFinal") go.rigidbody.constraints = RigidbodyConstraints.FreezeAll | (RigidbodyConstraints)1;
        }
    }
}
