/*
 * Sound toggle on the HUD camera: both icons call onIconClick, which flips the stored setting,
 * applies it as listener volume and shows the matching icon.
 */
using UnityEngine;

[System.Serializable]
public class SoundOnOff : MonoBehaviour
{

    public UnityEngine.GameObject soundOn;

    public UnityEngine.GameObject soundOff;

    public virtual void Awake()
    {
        // The volume follows the stored setting as soon as this object wakes, before any click.
        AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
        updateIcons();
        // Both icons share one handler, so either one flips the setting.
        InteractionUtils.addObject(soundOn, "onIconClick", gameObject, Utils.getCamera("HudCam"));
        InteractionUtils.addObject(soundOff, "onIconClick", gameObject, Utils.getCamera("HudCam"));
    }

    void onIconClick()
    {
        Configuration.soundIsOn( ! Configuration.soundIsOn() );
        AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
        updateIcons();
        // This object's own AudioSource plays after the volume change, so switching off gives a
        // silent click.
        audio.Play();
    }

    void updateIcons()
    {
        if (Configuration.soundIsOn())
        {
            soundOn.active = true;
            soundOff.active = false;
        }
        else
        {
            soundOn.active = false;
            soundOff.active = true;
        }
    }

    public virtual void OnDestroy()
    {
        InteractionUtils.removeObject(soundOn);
        // Both icons are unregistered, whichever one is active.
        InteractionUtils.removeObject(soundOff);
    }

    public virtual void Main()
    {
        
    }

}
