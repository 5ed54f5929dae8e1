/*
 * Keeps a theme player alive across scene loads: on enable it applies the stored volume and starts
 * the theme after a one-second wait, and it pauses the theme whenever a new level finishes
 * loading.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MainSound : MonoBehaviour
{
    public UnityEngine.AudioSource MainAudio;

    public virtual void OnEnable()
    {
        AudioListener.volume = Configuration.soundIsOn() ? 1 : 0;
        Object.DontDestroyOnLoad(gameObject);
        StartCoroutine(StartTheme());
    }

    public virtual IEnumerator StartTheme()
    {
        yield return new WaitForSeconds(1);
        MainAudio.Play();
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        MainAudio.Pause();
    }

    public virtual void Main()
    {
        
    }
}
