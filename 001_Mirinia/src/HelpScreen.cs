/*
 * Sends the player's feedback text to the game server and shows the outcome. OnSendClick builds a
 * Feedback record and starts the PostData coroutine. PostData encrypts each field, waits for the
 * request, and writes a status message that a delayed Invoke later hides. While enabled, the
 * screen takes the back press and sets MainScreen.isPopupEnable, so the main screen's back handler
 * skips its exit popup.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
using Mirinia.Smokehead.UI.Screen;

public class HelpScreen : MonoBehaviour {

    [SerializeField]
    GameObject sendLoading;
    [SerializeField]
    Text userText;
    [SerializeField]
    Text feedbackSuccessText;
    [SerializeField]
    InputField inputField;

    void HideHelpScreen()
    {
        if(gameObject.activeSelf)
        {
            gameObject.SetActive(false);
        }
    }
    public void OnSendClick()
    {
        // Clears any earlier status before the spinner shows.
        DisableFeedbackSuccessText();
        sendLoading.SetActive(true);
        Feedback feedback = new Feedback();
        // The player ID is what goes into the email field.
        feedback.email= DataManager.instance.playerData.PlayerProfile().PlayerId;
        feedback.message = userText.text;
        feedback.type = "feedback";
        StartCoroutine(PostData(feedback));
    }

    IEnumerator PostData(Feedback feedback)
    {
        WWWForm form = new WWWForm();
        // Each field is encrypted on its own with UnityUtility.EncryptData before it is added to
        // the form.
        form.AddField("email", UnityUtility.EncryptData(feedback.email));
        form.AddField("message", UnityUtility.EncryptData(feedback.message));
        form.AddField("type", UnityUtility.EncryptData(feedback.type));

        string url = "http://game-server.example/api/v1/player/feedback";
        WWW www = new WWW(url, form);
        yield return www;

        if (www.error == null) {
            feedbackSuccessText.text = "Your feedback is successfully posted.";
            // Invoke finds the method by name, so renaming HideHelpScreen or
            // DisableFeedbackSuccessText silently stops these delayed calls.
            Invoke("HideHelpScreen", 2f);
        }
        else
        {
            // The empty-text message is only reached when the request has failed.
            if (userText.text == string.Empty)
            {
                feedbackSuccessText.text = "You need to share some feedback";
                Invoke("DisableFeedbackSuccessText", 2f);
            }
            else
            {
                feedbackSuccessText.text = "Something went wrong try again";
                Invoke("DisableFeedbackSuccessText", 2f);
            }
        }
        // Runs on both paths: the spinner goes away and whatever message was set becomes visible.
        sendLoading.SetActive(false);
        feedbackSuccessText.gameObject.SetActive(true);
    }

    private void DisableFeedbackSuccessText()
    {
        feedbackSuccessText.gameObject.SetActive(false);
    }

    void OnEnable()
    {
        TopMenu.OnBackPress += HideHelpScreen;
        MainScreen.isPopupEnable = true;
    }

    void OnDisable()
    {
        TopMenu.OnBackPress -= HideHelpScreen;
        // Clearing the input and hiding the message here means the next opening starts blank.
        inputField.text = string.Empty;
        DisableFeedbackSuccessText();
        MainScreen.isPopupEnable = false;
    }
}
