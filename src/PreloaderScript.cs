/*
 * Shows a localized loading label, starts a fade-out and begins loading the scene mapped from
 * levelToLoad in the background. The load operation is kept in the public async field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo;
using Boo.Lang;
using UnityEngine;
using AsyncOperation = UnityEngine.AsyncOperation;

[Serializable]
public class PreloaderScript : MonoBehaviour
{
    public GameObject[] objs;
    public ScenesList levelToLoad;
    public AsyncOperation async;
    public TextMesh loadingLabel;

    public virtual void Awake()
    {
        loadingLabel.font = FontLocalizer.getFont(FontType.Normal);
        loadingLabel.renderer.material = FontLocalizer.getFontColor(FontType.Normal, FontColor.White);
        loadingLabel.text = Localizer.getString("loading");
        StartCoroutine(loadNextLevel());
    }

    private IEnumerator loadNextLevel()
    {
        StartCoroutine(BlackFader.instance.fadeOut());
        // The fade runs as its own coroutine, so this half-second wait is what holds the load back
        // until the fade has started.
        yield return new WaitForSeconds(0.5f);
        async = Application.LoadLevelAsync(Scenes.getScene(levelToLoad));
    }
}
