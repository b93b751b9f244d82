using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The Registration scene's screen: it shows what start-up reports, asks a new player for a name
/// and registers them as a guest, offers a retry when the player data fails to load, and loads
/// the profile scene once the player's data is in.
/// </summary>
public class RegisterScreen : MonoBehaviour
{
    public const string PROFILE_SCENE = "PlayerProfile";
    private const string GUEST_ID_PREFIX = "guest_";

    /// <summary>
    /// True while start-up or registration is waiting on the server.
    /// </summary>
    public static bool playLoadingAnimation;

    public Text statusText;
    public GameObject loadingAnimation;
    public GameObject namePanel;
    public InputField nameField;
    public GameObject retryPanel;
    public GameObject newVersionPanel;

    void OnEnable()
    {
        ServerDataManager.SetDataText += OnDataText;
        ServerDataManager.SendInitRegistrationMsg += OnInitRegistration;
        ServerDataManager.SendPlayerDataLoadFailMsg += OnPlayerDataLoadFail;
        ServerDataManager.SendNewGameVersionMsg += OnNewGameVersion;
    }

    void OnDisable()
    {
        ServerDataManager.SetDataText -= OnDataText;
        ServerDataManager.SendInitRegistrationMsg -= OnInitRegistration;
        ServerDataManager.SendPlayerDataLoadFailMsg -= OnPlayerDataLoadFail;
        ServerDataManager.SendNewGameVersionMsg -= OnNewGameVersion;
    }

    void Update()
    {
        if (loadingAnimation.activeSelf != playLoadingAnimation)
        {
            loadingAnimation.SetActive(playLoadingAnimation);
        }
    }

    /// <summary>
    /// The name button: registers a new player as a guest under the typed name.
    /// </summary>
    public void OnRegisterClick()
    {
        string playerName = nameField.text.Trim();
        if (playerName == string.Empty)
        {
            statusText.text = "Enter your name";
            return;
        }
        PlayerPrefs.SetString(ServerDataManager.PLAYER_NAME, playerName);
        PlayerPrefs.SetString(ServerDataManager.PLAYER_EMAIL_ID, GUEST_ID_PREFIX + Guid.NewGuid().ToString("N"));
        PlayerPrefs.SetInt(ServerDataManager.GUEST_USER, 1);
        PlayerPrefs.SetInt(ServerDataManager.PLAYER_REGISTERED, 1);
        namePanel.SetActive(false);
        DataManager.instance.serverDataManager.RegisterPlayer();
    }

    /// <summary>
    /// The retry button after the player data failed to load.
    /// </summary>
    public void OnRetryClick()
    {
        retryPanel.SetActive(false);
        DataManager.instance.serverDataManager.RegisterPlayer();
    }

    void OnDataText(string text)
    {
        statusText.text = text;
    }

    /// <summary>
    /// Raised when no player is registered yet, and again once the registered player's data is loaded.
    /// </summary>
    void OnInitRegistration()
    {
        if (PlayerPrefs.GetInt(ServerDataManager.PLAYER_REGISTERED) == 0)
        {
            statusText.text = "Enter your name";
            namePanel.SetActive(true);
        }
        else
        {
            SceneManager.LoadScene(PROFILE_SCENE);
        }
    }

    void OnPlayerDataLoadFail()
    {
        playLoadingAnimation = false;
        statusText.text = "Player data could not be loaded";
        retryPanel.SetActive(true);
    }

    void OnNewGameVersion(GameVersionSettings settings)
    {
        if (settings != null && settings.updateForceFully)
        {
            playLoadingAnimation = false;
            statusText.text = "A new version of the game is available. Please update.";
            newVersionPanel.SetActive(true);
        }
    }
}
