/*
 * Makes a tappable object load the scene chosen by levelToLoad. It registers with InteractionUtils
 * so that taps call onButtonPressed, which plays its AudioSource if present, waits for the
 * BlackFader fade and then loads the scene.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class GoToScene : MonoBehaviour
{
    public ScenesList levelToLoad;
    public Camera cam;
    public bool haveEffect;
    private bool pressed = false;
    
    /// <summary>
    /// Registers for taps with the camera set in the Inspector; a null camera makes ray lookups fall
    /// back to Camera.main.
    /// </summary>
    public virtual void Start()
    {    
        InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, cam);
    }
    
    /// <summary>
    /// Removes before re-adding so that only one registration, now using the new camera, remains.
    /// </summary>
    public virtual void setCam(Camera c) 
    {
        cam = c;    
        InteractionUtils.removeObject(gameObject);   
        InteractionUtils.addObject(gameObject, "onButtonPressed", gameObject, cam);
    }
    
    public virtual IEnumerator onButtonPressed()
    {  
        if (haveEffect)
            iTween.ShakePosition(gameObject, new Hash {
                { "time", 0.3f},
                { "x", 0.1f}                              
            });
        
        // Guards the fade and load so that repeated taps start them only once; the shake still
        // runs on each tap.
        if (!pressed)
        {
            pressed = true;
            
            if (audio)    
                audio.Play ();
            
            yield return StartCoroutine(BlackFader.instance.fadeIn());
            
            Application.LoadLevel(Scenes.getScene(levelToLoad));
        }
    }
    
    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(gameObject);
    }        
}
