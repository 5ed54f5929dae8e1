/*
 * Registers its own object as a tap target whose handler does nothing, and removes that
 * registration when destroyed.
 */
using UnityEngine;

[System.Serializable]
public class SaveFakeData : MonoBehaviour
{
    public virtual void Start()
    {
        InteractionUtils.addObject(transform.gameObject, "onButtonPressed", transform.gameObject);
    }

    public virtual void onButtonPressed()
    {
    }

    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(gameObject);
    }

    public virtual void Main()
    {
        
    }

}
