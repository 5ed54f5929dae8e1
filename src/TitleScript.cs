/*
 * On wake, slides the title into place: it starts at world y 7 and eases to its scene position
 * over one second, slowing towards the end.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class TitleScript : MonoBehaviour
{

    public virtual void Awake()
    {
        iTween.MoveFrom(
            gameObject, new Hashtable() {
                {"y", 7},
                {"time", 1},
                {"easetype", "easeOutQuad"}
            }
            );
    }

    public virtual void Main()
    {
        
    }

}
