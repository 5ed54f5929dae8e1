/*
 * Wires three size buttons, seen through thumbCam, to the main gear script. Awake registers each
 * button with InteractionUtils under a callback name on this object, and OnDestroy unregisters
 * them. Each callback sets thumbBtnClick and then calls selectGearSizeBtn with 1, 2 or 3, the ids
 * that choose the small, middle and big prefabs.
 */
using UnityEngine;

[System.Serializable]
public class GearThumbCamScript : MonoBehaviour
{
    public GearMainScript mainScript;

    public Camera thumbCam;
    public GameObject smallWheelBtn;
    public GameObject mediumWheelBtn;
    public GameObject bigWheelBtn;

    //--------------------------------------
    // MESSAGES
    //--------------------------------------

    public virtual void  Awake ()
    {

         
        InteractionUtils.addObject(smallWheelBtn, "onSmallWheelBtn", gameObject, thumbCam);
        InteractionUtils.addObject(mediumWheelBtn, "onMediumWheelBtn", gameObject, thumbCam);
        InteractionUtils.addObject(bigWheelBtn, "onBigWheelBtn", gameObject, thumbCam);
             

    }



    void onSmallWheelBtn ()
    {
         // GearMainScript.Update skips its background-tap branch while this flag is set.
         mainScript.thumbBtnClick = true;
         mainScript.selectGearSizeBtn(smallWheelBtn,1);
    }

    void onMediumWheelBtn ()
    {
         mainScript.thumbBtnClick = true;
        mainScript.selectGearSizeBtn(mediumWheelBtn,2);        
    }

    void onBigWheelBtn ()
    {
         mainScript.thumbBtnClick = true;
         mainScript.selectGearSizeBtn(bigWheelBtn,3);
    }

    public virtual void OnDestroy ()
    {
         InteractionUtils.removeObject(smallWheelBtn);
         InteractionUtils.removeObject(mediumWheelBtn);
         InteractionUtils.removeObject(bigWheelBtn);

    }
}
