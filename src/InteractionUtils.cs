/*
 * Keeps a static list of tappable objects. Each frame that CursorUtils reports HitState.Down, it
 * raycasts from each entry's camera and sends the entry's callback message to its target for the
 * first entry whose collider or rigidbody was hit. Objects join through addObject and leave
 * through removeObject, and all entries are dropped when an InteractionUtils component is
 * destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;


[System.Serializable]
public class InteractionUtils : MonoBehaviour
{
    /// <summary>
    /// Maximum ray length in world units passed to Physics.Raycast.
    /// </summary>
    [System.NonSerialized]
    public static int raycastDepth = 100;
    
    [System.NonSerialized]
    private static System.Collections.Generic.List<Hashtable> objects = new System.Collections.Generic.List<Hashtable>();
    
    public static void addObject(GameObject go, string callback, GameObject callbackTarget, Camera cam, Hashtable @params)
    {
        // Objects with neither a collider nor a rigidbody cannot be hit by the raycast, so they
        // are not registered and only a message is printed.
        if (go.collider != null || go.rigidbody != null)
        {
            Hashtable entry = new Hash();
            entry.Add("go", go);
            entry.Add("callback", callback);
            entry.Add("callbackTarget", callbackTarget);
            entry.Add("cam", cam);
            entry.Add("params", @params);
            
            objects.Add(entry);
            
        }
        else
            print( "YOU NEED TO ADD COLLIDER OR RIGIDBODY TO THE OBJECT YOU WANT TO CLICK !!!" );
    }        
    
    public static void addObject(GameObject go, string callback, GameObject callbackTarget, Camera cam)
    {
        InteractionUtils.addObject(go, callback, callbackTarget, cam, null);
    }   
    
    public static void addObject(GameObject go, string callback, GameObject callbackTarget)
    {        
        InteractionUtils.addObject(go, callback, callbackTarget, Camera.main, null);
    }    
    
    /// <summary>
    /// Removes only the first matching entry, so a GameObject added twice needs two calls. Breaking
    /// right after RemoveAt keeps the shifted index from skipping an entry.
    /// </summary>
    public static void removeObject(GameObject go)
    {
        for (int i=0; i < objects.Count; i++)
        {
            Hashtable entry = objects[i];
            GameObject objectGo = (GameObject)entry["go"];
            
            if (go == objectGo)
            {
                objects.RemoveAt(i);
                break;
            }
        }
    }
    
    public virtual void Update()
    {
        if (!HeyzapOperations.instance.interactionDisabled)
        {
            
            for (int i=0; i < objects.Count; i++)
            {
                Hashtable entry = objects[i];
                Camera cam = (Camera)entry["cam"];
                if (CursorUtils.ray(cam) != null)
                {
                    if (CursorUtils.hitState() == HitState.Down)
                    {
                        RaycastHit hit;
                        hit = new RaycastHit();
                        
                        // Physics.Raycast reports only the nearest hit, so an entry hidden behind
                        // another collider along the ray gets no callback.
                        if (Physics.Raycast((Ray)CursorUtils.ray(cam), out hit, raycastDepth))
                        {
                            GameObject go = (GameObject)entry["go"];
                            if ( ( go.collider != null && hit.collider == go.collider ) ||
                                 ( go.rigidbody != null && hit.rigidbody == go.rigidbody ) )
                            {
                                GameObject target = (GameObject)entry["callbackTarget"];
                                target.SendMessage((string)entry["callback"], entry["params"], SendMessageOptions.DontRequireReceiver);
                                // At most one callback per Update. Stopping here also keeps the
                                // loop off a list the callback may change through removeObject or
                                // addObject.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
    
    public virtual void OnDestroy()
    {
        objects.Clear();
    }
}
