/*
 * On start, fills the Play and Leaderboard labels with localized strings and can swap their fonts
 * to the special font.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class MainMenuLocalization : MonoBehaviour
{
    public Text PlayText;

    public Text LeaderboardText;

    public virtual void Start()
    {
        // Play gets the special font only for Korean, Chinese or Japanese system languages, while
        // the Leaderboard label below always gets it.
        if (Application.systemLanguage == SystemLanguage.Korean || Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.Japanese)
            PlayText.font = FontLocalizer.getFont(FontType.Special);
        PlayText.text = Localizer.getString("mainMenu_playButton");
        LeaderboardText.font = FontLocalizer.getFont(FontType.Special);
        LeaderboardText.text = Localizer.getString("mainMenu_leaderboards");
    }

    public virtual void Main()
    {
        
    }

}
