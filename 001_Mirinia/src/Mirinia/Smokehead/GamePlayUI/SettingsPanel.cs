/*
 * A settings panel. OnEnable loads stored player settings into the UI: aim sensitivity, graphics
 * quality, and sound and music volume applied to the mixers. It raises SendActiveMsg(false) and
 * shows either the Facebook connect button or the connected label, based on the guestUser
 * PlayerPrefs key. OnDisable raises SendActiveMsg(true) and posts player data through
 * ServerDataManager. The Facebook link runs login, then HandleResult, then a Graph query, then
 * OnFBLoginCompleted, which either replaces the guest email or shows the sync popup. There the
 * user picks SyncLocalDataToServer or SyncServerDataToLocal. Each failure hides the loading view
 * and shows the retry popup.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.UI;
using Facebook.Unity;
using System.Collections.Generic;
using Som.Utils;
using Mirinia.Smokehead;
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Screen;
using Mirinia.Smokehead.Player.Data;
using UnityEngine.Audio;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class SettingsPanel : PanelBase
    {
        // Canvas for sounds settings
        public AudioMixer soundMixer;
        public AudioMixer musicMixer;
        public Slider soundSlider;
        public Slider musicSlider;
        /// <summary>
        /// This field hides Component.gameObject, so inside this class gameObject means the array,
        /// indexed by CustomToogle.buttonNo.
        /// </summary>
        public GameObject[] gameObject;
        public PlayerData playerData;
        public Text gfxQuality;
        public Slider aimSenstivity;
        [SerializeField]
        GameObject alreadyConnectedToFbText;
        [SerializeField]
        GameObject fbConnect;
        [SerializeField]
        GameObject syncDataPopup;
        /// <summary>
        /// Set in OnFBLoginCompleted and read by both sync methods, so those must run after a login
        /// has completed.
        /// </summary>
        string emailID;
		/// <summary>
		/// The register endpoint's response; SyncServerDataToLocal applies its data.
		/// </summary>
		DefaultPlayerDataFromServer dataFromServer;
        [SerializeField]
        GameObject loading;
        [SerializeField]
        GameObject retryDataSyncPopup;
        /// <summary>
        /// Fetched from DataManager on the first OnEnable.
        /// </summary>
        ServerDataManager serverManager;

        /// <summary>
        /// Static event: raised with false when the panel enables and with true when it disables.
        /// </summary>
        public static event System.Action<bool> SendActiveMsg;

        void OnEnable()
        {
            TopMenu.OnBackPress += OnBackPress;
            aimSenstivity.value = playerData.playerSettings.mouseSenstivity;

            // false means expensive changes such as anti-aliasing are not applied immediately.
            QualitySettings.SetQualityLevel(playerData.playerSettings.currentGfxIndex, false);
            gfxQuality.text = string.Empty + playerData.playerSettings.GetCurrentGFxSetting();
            
            if (SendActiveMsg != null)
            {
                SendActiveMsg(false);
            }
            //To check weather guest user or not
            int guestType = PlayerPrefs.GetInt("guestUser");
            // A missing guestUser key reads as 0, which takes the else branch and shows the
            // connected label.
            if (fbConnect !=null)
            {
                if (guestType == 1)
                {
                    fbConnect.SetActive(true);
                    alreadyConnectedToFbText.SetActive(false);
                }
                else
                {
                    fbConnect.SetActive(false);
                    alreadyConnectedToFbText.SetActive(true);
                }
            }
            soundSlider.value = playerData.playerSettings.gameSoundValue;
            // Called explicitly because setting a slider to its current value raises no change
            // event, and the mixer would then keep its old volume.
            OnSFXChange();
            musicSlider.value = playerData.playerSettings.gameMusicValue;
            OnMusicChange();
            // This assumes DataManager.instance already has its serverDataManager when the panel
            // first opens.
            if (serverManager == null)
            {
                serverManager = DataManager.instance.serverDataManager;
            }
        }

        void OnDisable()
        {
            TopMenu.OnBackPress -= OnBackPress;
            if (SendActiveMsg!=null)
            {
                SendActiveMsg(true);
            }
            // To save profile data and send update too service
            if(serverManager!=null)
                serverManager.PostPlayerData();
            if (retryDataSyncPopup)
            {
                retryDataSyncPopup.SetActive(false);
            }
        }

        void OnBackPress()
        {
            // Back presses are ignored while the loading view is showing, so a sync in progress is
            // not left by navigating home.
            if(loading !=null && loading.activeInHierarchy)
            {
                return;
            }
            if (ScreenManager.instance != null)
                ScreenManager.instance.GoOnHomeScreen();
        }

        public void OnAimSenstivityChanged()
        { 
            playerData.playerSettings.mouseSenstivity = aimSenstivity.value;
        }

        public void OnValueChange(CustomToogle toggle)
        {
            if (toggle.isOn)
            {
                gameObject[toggle.buttonNo].SetActive(true);
            }
            else
            {
                gameObject[toggle.buttonNo].SetActive(false);
            }
        }

        public void OnResumePressed()
        {
            InvokeEvent(UIActionType.RESUME);
        }

        public void OnBackPressed()
        {
            InvokeEvent(UIActionType.SETTINGS_TO_PAUSE);
        }

        public void OnSFXChange()
        {
            soundMixer.SetFloat("Volume", soundSlider.value);
            playerData.playerSettings.gameSoundValue = soundSlider.value;
        }

        public void OnMusicChange()
        {
            musicMixer.SetFloat("Volume", musicSlider.value);
            playerData.playerSettings.gameMusicValue = musicSlider.value;
        }

        /// <summary>
        /// Wraps backwards: with three quality levels, index 0 goes to 2.
        /// </summary>
        public void OnPreviousPressed()
        {
            if (playerData.playerSettings.currentGfxIndex == 0)
            {
                playerData.playerSettings.currentGfxIndex = playerData.playerSettings.graphicsQuality.Length-1;
            }
            else
            {
                playerData.playerSettings.currentGfxIndex = playerData.playerSettings.currentGfxIndex - 1;
            }
            QualitySettings.SetQualityLevel(playerData.playerSettings.currentGfxIndex, false);
            gfxQuality.text = string.Empty + playerData.playerSettings.GetCurrentGFxSetting();
        }
        /// <summary>
        /// Wraps forwards: with three quality levels, index 2 goes to 0.
        /// </summary>
        public void OnNextPressed()
        { 
            if (playerData.playerSettings.currentGfxIndex < playerData.playerSettings.graphicsQuality.Length-1)
            {
                playerData.playerSettings.currentGfxIndex = playerData.playerSettings.currentGfxIndex + 1;
            }
            else
            {
                playerData.playerSettings.currentGfxIndex = 0;
            }
            QualitySettings.SetQualityLevel(playerData.playerSettings.currentGfxIndex, false);
            gfxQuality.text = string.Empty + playerData.playerSettings.GetCurrentGFxSetting();
        }
        #region Facebook sync functions

        /// <summary>
        /// The login result goes to HandleResult; the connect button is hidden and the loading view
        /// shown until that flow ends.
        /// </summary>
        public void OnFBSyncBtnClick()
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
            fbConnect.SetActive(false);
            loading.SetActive(true);
        }
        public void OnRetryFBSyncBtnClick()
        {
            FB.LogInWithReadPermissions(new List<string>() { "public_profile", "email", "user_friends" }, HandleResult);
            retryDataSyncPopup.SetActive(false);
            loading.SetActive(true);
        }

        /// <summary>
        /// Posts the encrypted email to the register endpoint, then decrypts and deserializes the
        /// reply. A new account replaces the guest email; an existing one marks the player as
        /// non-guest and shows the sync-choice popup. A transport error or a non-empty error field
        /// shows the retry popup.
        /// </summary>
        IEnumerator OnFBLoginCompleted(string email)
        {
            emailID = email;
            var form = new WWWForm();
            form.AddField("email", UnityUtility.EncryptData(emailID));
            WWW www = new WWW("http://game.example/api/v1/player/register", form);
            yield return www;
            if (www.error == null)
            {
                dataFromServer = Newtonsoft.Json.JsonConvert.DeserializeObject<DefaultPlayerDataFromServer>(UnityUtility.DecryptData(www.text));
                // A null error field is not equal to string.Empty, so it also takes the retry
                // path.
                if (dataFromServer.error == string.Empty)
                {
                    if (!dataFromServer.isExists)
                    {
                        StartCoroutine(ReplaceGuestEmailToFBEmail(email));
                    }
                    else
                    {
                        // The guest flag is cleared before the user has picked a sync direction.
                        PlayerPrefs.SetInt("guestUser", 0);
                        playerData.IsGuestUser = false;
                        loading.SetActive(false);
                        fbConnect.SetActive(false);
                        syncDataPopup.SetActive(true);
                    }
                }
                else
                {
                    loading.SetActive(false);
                    retryDataSyncPopup.SetActive(true);
                }

            }
            else
            {
                loading.SetActive(false);
                retryDataSyncPopup.SetActive(true);
            }
        }

        /// <summary>
        /// Posts the locally stored email as "to" and the Facebook email as "from". On success it
        /// stores the new email, marks the player as registered and non-guest, and makes the email
        /// the player id.
        /// </summary>
        IEnumerator ReplaceGuestEmailToFBEmail(string email)
        {
            var form = new WWWForm();

            form.AddField("to", UnityUtility.EncryptData(PlayerPrefs.GetString("email_ID")));
            form.AddField("from", UnityUtility.EncryptData(email));
            WWW www = new WWW("http://game.example/api/v1/player/email/replace", form);
            yield return www;
            if (www.error == null)
            {
                PlayerPrefs.SetString("email_ID", email);
                PlayerPrefs.SetInt("register", 1);
                PlayerPrefs.SetInt("guestUser", 0);
                playerData.IsGuestUser = false;
                playerData.PlayerProfile().PlayerId = email;
                alreadyConnectedToFbText.SetActive(true);
                loading.SetActive(false);
            }
            else
            {
                fbConnect.SetActive(false);
                retryDataSyncPopup.SetActive(true);
                loading.SetActive(false);
            }
        }

        /// <summary>
        /// The user keeps local data: the Facebook email becomes the player id, then the profile
        /// and the full data are uploaded in turn.
        /// </summary>
        public void SyncLocalDataToServer()
        {
            PlayerPrefs.SetString("email_ID", emailID);
            PlayerPrefs.SetInt("register", 1);
            playerData.PlayerProfile().PlayerId = emailID;
            loading.SetActive(true);
            syncDataPopup.SetActive(false);
            StartCoroutine(PostPlayerData());
        }

        IEnumerator PostPlayerData()
        {
            // Each upload shows retryDataSyncPopup when it fails, so checking that popup is how
            // failure is detected between the steps.
            yield return StartCoroutine(PostPlayerProfileToServer());
            // A failed upload has shown the retry popup; the account is not shown as connected.
            if (retryDataSyncPopup.activeSelf)
                yield break;
            yield return StartCoroutine(PostPlayerDataToServer());
            if (retryDataSyncPopup.activeSelf)
                yield break;
            loading.SetActive(false);
            alreadyConnectedToFbText.SetActive(true);
        }

        /// <summary>
        /// The user takes the server copy: the player data and profile from the register response
        /// are applied locally, and nothing is uploaded.
        /// </summary>
        public void SyncServerDataToLocal()
        {
            PlayerPrefs.SetString("email_ID", emailID);
            PlayerPrefs.SetInt("register", 1);
            playerData.PlayerProfile().PlayerId = emailID;
            serverManager.SetPlayerData(dataFromServer.data.player_data);
            serverManager.SetPlayerProfile(dataFromServer.data.player_profile);
            syncDataPopup.SetActive(false);
            alreadyConnectedToFbText.SetActive(true);
        }

        /// <summary>
        /// Public; on failure it hides the loading view and shows the retry popup, and it has no
        /// other failure signal.
        /// </summary>
        public IEnumerator PostPlayerProfileToServer()
        {
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(playerData.PlayerProfile());
            var form = new WWWForm();
            form.AddField("email", UnityUtility.EncryptData(playerData.PlayerProfile().PlayerId));
            form.AddField("data", UnityUtility.EncryptData(data));
            WWW www = new WWW("http://game.example/api/v1/player/profile/set", form);
            yield return www;
            if (www.error != null)
            {
                loading.SetActive(false);
                retryDataSyncPopup.SetActive(true);
            }
        }

        IEnumerator PostPlayerDataToServer()
        {
            // The whole playerData object is serialized, not only its settings.
            string data = Newtonsoft.Json.JsonConvert.SerializeObject(playerData);
            var form = new WWWForm();
            form.AddField("email", UnityUtility.EncryptData(playerData.PlayerProfile().PlayerId));
            form.AddField("data", UnityUtility.EncryptData(data));
            WWW www = new WWW("http://game.example/api/v1/player/data/set", form);
            yield return www;
            if (www.error != null)
            {
                loading.SetActive(false);
                retryDataSyncPopup.SetActive(true);
            }
        }

        /// <summary>
        /// On a successful login, asks the Graph API for the first name, last name, id and email. A
        /// Graph error shows the retry popup. The name and id are stored in PlayerPrefs, and the
        /// flow continues in OnFBLoginCompleted. A failed or cancelled login goes straight to the
        /// retry popup.
        /// </summary>
        protected void HandleResult(IResult result)
        {
            if (FB.IsLoggedIn)
            {
                FB.API("/me?fields=first_name,last_name,email", HttpMethod.GET, (IGraphResult graphResult) =>
                {
                    if (!string.IsNullOrEmpty(graphResult.Error))
                    {
                        loading.SetActive(false);
                        retryDataSyncPopup.SetActive(true);
                        return;
                    }

                    bool containEmail = false;
                    foreach (var item in graphResult.ResultDictionary.Keys)
                    {
                        string key = item.ToString();
                        if (key == "email")
                        {
                            containEmail = true;
                        }
                    }

                    string firstName = graphResult.ResultDictionary["first_name"] as string;
                    string lastName = graphResult.ResultDictionary["last_name"] as string;
                    string id = graphResult.ResultDictionary["id"] as string;
                    // The guest user type changes once the server has linked the account.
                    PlayerPrefs.SetString("fbFirstName", firstName);
                    PlayerPrefs.SetString("fbLastName", lastName);
                    PlayerPrefs.SetString("fbUserID", id);
                    fbConnect.SetActive(false);
                    // This local variable shadows the emailID field; the field is set later, in
                    // OnFBLoginCompleted.
                    string emailID = null;
                    if (containEmail)
                    {
                        emailID = graphResult.ResultDictionary["email"] as string;
                    }
                    else
                    {
                        emailID = id + "@" + "test.com";
                    }
                    StartCoroutine(OnFBLoginCompleted(emailID));
                });
            }
            else
            {
                loading.SetActive(false);
                retryDataSyncPopup.SetActive(true);
            }
        }


        #endregion

    }
}
