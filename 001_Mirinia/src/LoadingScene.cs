/*
 * Drives the connection loading screen. While enabled it animates a "Connecting" label and shows
 * Photon's detailed connection state every frame, and it turns itself off once the state reaches
 * Joined. Enabling it starts a ten-second timer that hides the background and sends RETRY_CONNECT
 * to the main screen, unless OnJoinedLobby stops the timer first and sends NEW_USER_CLAIM instead.
 */
using System.Collections;
using System.Collections.Generic;
using Mirinia.Smokehead;
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Screen;
using UnityEngine;
using UnityEngine.UI;

public class LoadingScene : ScreenBase
{
    public Text loadingText;
    public Text connectionStatus;
    public GameObject loadingBg;
    private void OnEnable()
    {
        loadingText.text = string.Empty;
        connectionStatus.text = string.Empty;
        // Started by name so that StopCoroutine("ShowRetryPopUp") in OnJoinedLobby can cancel it;
        // Unity stops a coroutine by string only if it was started by that string.
        StartCoroutine("ShowRetryPopUp", 10f);
    }

    private void OnDisable()
    {
        loadingText.text = string.Empty;
        connectionStatus.text = string.Empty;
    }

    public void ShowLoading()
    {
        if (!loadingBg.activeSelf)
        {
            loadingBg.SetActive(true);
        }
    }
    public void CloseConnection()
    {
        PhotonNetwork.Disconnect();
        loadingBg.SetActive(false);
    }

    private void OnJoinedLobby()
    {
        loadingBg.SetActive(false);
        OnMessageSendToMainScreen(ProfileSceneActionType.NEW_USER_CLAIM);
        StopCoroutine("ShowRetryPopUp");
    }

    public void Update()
    {
        loadingText.text = "Connecting" + GetConnectingDots();
        connectionStatus.text = string.Empty + PhotonNetwork.connectionStateDetailed;


        // Disabling the component stops these per-frame label updates, and OnDisable then clears
        // both labels.
        if (PhotonNetwork.connectionStateDetailed == PeerState.Joined)
        {
            enabled = false;
        }
    }

    private IEnumerator ShowRetryPopUp(float time)
    {
        yield return new WaitForSeconds(time);
        loadingBg.SetActive(false);
		OnMessageSendToMainScreen(ProfileSceneActionType.RETRY_CONNECT);
    }

    private string GetConnectingDots()
    {
        // Adds one dot every third of a second and wraps after three: at 2.0 s, 6 % 4 = 2 gives "
        // . ."; at 1.5 s, 4.5 % 4 = 0.5 floors to no dots.
        int dotCount = Mathf.FloorToInt((Time.timeSinceLevelLoad * 3f) % 4);
        string dots = string.Empty;
        for (int i = 0; i < dotCount; i++)
        {
            dots += " .";
        }
        return dots;
    }
}
