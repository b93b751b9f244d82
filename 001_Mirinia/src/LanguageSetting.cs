/*
 * Lets the player cycle through playerData.playerSettings.languages with previous and next
 * buttons, wrapping at both ends. Each choice is written back as selectedLanguage, and its name is
 * shown in upper case.
 */
using Mirinia.Smokehead.Player.Data;
using UnityEngine;
using UnityEngine.UI;

public class LanguageSetting : MonoBehaviour {

    int currentLanguageSelected;

    public PlayerData playerData;

    public Text languageSelected;

    // Use this for initialization
    void Start () {

        // The saved language's id is used as the starting index, so ids must match positions in
        // the languages array.
        currentLanguageSelected = playerData.playerSettings.selectedLanguage.id;
        languageSelected.text = string.Empty + playerData.playerSettings.selectedLanguage.name.ToUpper();

    }

    public void OnPreviousPressed()
    {
        // Wraps around: with three languages, Previous from 0 goes to 2, and Next from 2 goes to
        // 0.
        if (currentLanguageSelected == 0)
        {
            currentLanguageSelected = playerData.playerSettings.languages.Length - 1;
        }
        else
        {
            currentLanguageSelected = currentLanguageSelected - 1;
        }

        playerData.playerSettings.selectedLanguage = playerData.playerSettings.languages[currentLanguageSelected];

        languageSelected.text = string.Empty + playerData.playerSettings.selectedLanguage.name.ToUpper();
    }

    public void OnNextPressed()
    {
        if (currentLanguageSelected < playerData.playerSettings.languages.Length - 1)
        {
            currentLanguageSelected = currentLanguageSelected + 1;
        }
        else
        {
            currentLanguageSelected = 0;
        }

        playerData.playerSettings.selectedLanguage = playerData.playerSettings.languages[currentLanguageSelected];

        languageSelected.text = string.Empty + playerData.playerSettings.selectedLanguage.name.ToUpper();
    }
}
