/*
 * Each physics step adds a Z-axis angular acceleration of 7 to this body, independent of its mass.
 */
using UnityEngine;

[System.Serializable]
public class GearTorqueScript : MonoBehaviour
{

    public virtual void FixedUpdate()
    {
        rigidbody.AddTorque(0f, 0f, 7.0f, ForceMode.Acceleration);
    }
}
