/*
 * Runs the main menu. On Start it sends itself an ENTER message, and OnMessageReceved turns each
 * ProfileSceneActionType into the next step, so a launch with no disconnect, time-out or exit
 * recorded goes from ENTER to CONNECT to Photon. Other screens push messages in through
 * ScreenBase.SendMessageToMainScreen. The region choice is kept in PlayerPrefs under
 * USER_DEFAULT_REGION and applied in Awake. Changing the region disconnects with
 * connectingToNewRegion set, and OnDisconnectedFromPhoton reconnects. The static isPopupEnable
 * flag, set by popups such as the help screen, stops the back button from opening the exit popup.
 */
using UnityEngine;
using Newtonsoft.Json;
using System;
using System.Collections;
using Mirinia.Smokehead.UI.Screen;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store;
using UnityEngine.UI;

public class MainScreen : ScreenBase
{
    #region Public Variable

    public GameObject starterPack;
    public Text currentRegion;
    /// <summary>
    /// Set just before a region-change disconnect so OnDisconnectedFromPhoton knows to reconnect;
    /// any other disconnect leaves it false and nothing reconnects.
    /// </summary>
    public bool connectingToNewRegion = false;
    /// <summary>
    /// Indexed by the int value of RegionCode, so the list order has to match that enum.
    /// </summary>
    public List<CustomToogle> regionsToogle = new List<CustomToogle>();
    public GameObject selectRegionPopup;
    public GameObject selectRegionButton;
    public GameObject chatScreen;
    public GameObject helpScreen;
    public LoadingScene loadingScene;
    [SerializeField] Mirinia.Smokehead.UI.Screen.Store.StoreScreenManager storeScreenManager;
    [SerializeField] PlayerData playerData;
    [SerializeField] WeaponeContainer[] weaponeContainerList;
    [SerializeField] ObjectManager objectManager;
    public Mirinia.Smokehead.UI.CurrencyPopupManager popUpManger;
    [SerializeField] GameObject mainScreenContainer;
    [SerializeField] GameObject startTween;
    public GameObject unlockItem;
    public GameObject levelUp;

    public AdsShowManager adShowManager;
    #endregion

    #region private Regin
    /// <summary>
    /// Indexed by a toggle's buttonNo, e.g. buttonNo 2 gives "ASIA", so the order must match the
    /// region toggles.
    /// </summary>
    private string[] regions = new string[] { "EU", "US", "ASIA", "JP", "AU" };
    /// <summary>
    /// Static and shared across screens: while true, OnBackPress returns early instead of opening
    /// the exit popup.
    /// </summary>
    public static bool isPopupEnable = false;
    [SerializeField] Mirinia.Smokehead.UI.CurrencyPopupManager popupManager;
    #endregion

    #region Unity Callback Method
    protected override void Awake()
    {
        base.Awake();

        string savedRegion = PlayerPrefs.GetString("USER_DEFAULT_REGION");
        // Only a non-empty saved region is applied; otherwise CONNECT later falls to
        // ConnectToBestRegion.
        if (savedRegion.Length != 0)
        {
            NetworkManager.instance.SetUpPlayerRegion(savedRegion);
            currentRegion.text = string.Empty + savedRegion.ToUpper();

            // The switch reads the upper-cased label, so a saved "eu" still matches; a value
            // outside the five names leaves every toggle off.
            switch (currentRegion.text)
            {
                case "EU":
                    regionsToogle[(int)RegionCode.eu].isOn = true;
                    break;
                case "US":
                    regionsToogle[(int)RegionCode.us].isOn = true;
                    break;
                case "ASIA":
                    regionsToogle[(int)RegionCode.asia].isOn = true;
                    break;
                case "JP":
                    regionsToogle[(int)RegionCode.jp].isOn = true;
                    break;
                case "AU":
                    regionsToogle[(int)RegionCode.au].isOn = true;
                    break;
                default:
                    break;
            }
        }

        PhotonNetwork.BackgroundTimeout = 0;
    }

    void Start()
    {
        // Store init comes first; ToogleAllRegions then flips the region popup from whatever state
        // it starts in.
        storeScreenManager.Init();
        ToogleAllRegions();
        OnUserEnterMainScreen();
        DataManager.instance.serverDataManager.LoadMissionData(); //Load New User mission

        // Passing false applies the saved graphics level without Unity's expensive quality changes
        // such as anti-aliasing.
        QualitySettings.SetQualityLevel(playerData.playerSettings.currentGfxIndex, false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        // Runs on every enable so the weapon slots reflect the current loadout, e.g. after
        // returning from the store.
        SetWeaponeContainer();
        // These subscriptions pair with the removals in OnDisable, so a disabled main screen
        // neither handles the back button nor receives messages.
        TopMenu.OnBackPress += OnBackPress;
        ScreenBase.SendMessageToMainScreen += OnMessageReceved;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        TopMenu.OnBackPress -= OnBackPress;
        ScreenBase.SendMessageToMainScreen -= OnMessageReceved;
    }

    void OnBackPress()
    {
        if (isPopupEnable)
        {
            return;
        }

        popUpManger.EnablePopup(PopUpType.EXIT);
    }

    #endregion
    #region Photon Callback Method
    /// <summary>
    /// Callback message from child screens
    /// like PublicMatch,StarterPack etc
    /// </summary>
    /// <param name="actionType"></param>
    /// <param name="anyData"></param>
    public void OnMessageReceved(ProfileSceneActionType actionType, object anyData)
    {
        switch (actionType)
        {
            case ProfileSceneActionType.ENTER:
                // ENTER looks at how the last network session ended: disconnects and time-outs get
                // a popup, EXIT shows an interstitial ad, and anything else goes on to CONNECT.
                switch (NetworkManager.instance.networkMesages)
                {
                    case NetworkMessages.Disconnect:
                        popUpManger.EnablePopup(PopUpType.DISCONECTED);
                        break;
                    case NetworkMessages.TimeOut:
                        popUpManger.EnablePopup(PopUpType.USER_TIMED_OUT);
                        break;
                    case NetworkMessages.EXIT:
                        adShowManager.ShowInterstitalAlways();
                        break;
                    default:
                        ConnectUserToPhoton();
                        break;
                }
                break;
            case ProfileSceneActionType.CONNECT:
                // CONNECT does nothing when already connected; otherwise it shows loading and
                // picks the best region when none is saved, or the saved one set in Awake.
                if (!NetworkManager.IsConnected)
                {
                    loadingScene.ShowLoading();
                    string savedRegion = PlayerPrefs.GetString("USER_DEFAULT_REGION");
                    if (savedRegion.Length == 0)
                    {
                        NetworkManager.instance.ConnectToBestRegion(true);
                    }
                    else
                    {
                        NetworkManager.instance.Connect(true);
                    }
                }
                break;
            case ProfileSceneActionType.NEW_USER_CLAIM:
                // NEW_USER reads 0 until OnStarterClaim writes 1, so the starter pack shows only
                // before the first claim, after which the intro animation plays directly.
                int isNewUser = PlayerPrefs.GetInt("NEW_USER", 0);
                if (isNewUser == 0)
                {
                    starterPack.SetActive(true);
                }
                else
                {
                    PlayMainScreenAnimation();
                }
                break;
            case ProfileSceneActionType.MAIN_SCREEN_ANIMATION:
                mainScreenContainer.SetActive(true);
                startTween.SetActive(true);
                // The level-up popup comes three seconds after the intro starts, called by name
                // through Invoke.
                Invoke("CheckIfLevelUp", 3);
                break;
            case ProfileSceneActionType.LEVEL_UNLOCKED:
                levelUp.SetActive(true);
                break;
            case ProfileSceneActionType.ITEMS_UNLOCKED:
                unlockItem.SetActive(true);
                break;
            case ProfileSceneActionType.RETRY_CONNECT:
                // Disconnecting first means the retry popup starts from a dropped connection; with
                // connectingToNewRegion false, OnDisconnectedFromPhoton does not reconnect on its
                // own.
                PhotonNetwork.Disconnect();
                popUpManger.EnablePopup(PopUpType.RETRY_CONNECT);
                break;
            default:
                break;
        }
    }

    IEnumerator PostRegionData(int region)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerData.PlayerProfile().PlayerId));
        // The region travels as its RegionCode value cast to float and encrypted like the player
        // ID; the coroutine waits for the reply but never reads it.
        form.AddField("region", UnityUtility.EncryptData((float)(region)));

        string url = "http://game-server.example/api/v1/region/connected";
        WWW www = new WWW(url, form);
        yield return www;
    }

    /// <summary>
    /// when player joins the lobby
    /// </summary>
    void OnJoinedLobby()
    {
        // Marks the toggle of the region Photon actually joined and reports it to the server; a
        // region outside these five cases does neither.
        switch (PhotonNetwork.networkingPeer.CloudRegion)
        {
            case CloudRegionCode.eu:
                regionsToogle[(int)RegionCode.eu].isOn = true;
                StartCoroutine(PostRegionData((int)RegionCode.eu));
                break;
            case CloudRegionCode.us:
                regionsToogle[(int)RegionCode.us].isOn = true;
                StartCoroutine(PostRegionData((int)RegionCode.us));
                break;
            case CloudRegionCode.asia:
                regionsToogle[(int)RegionCode.asia].isOn = true;
                StartCoroutine(PostRegionData((int)RegionCode.asia));
                break;
            case CloudRegionCode.jp:
                regionsToogle[(int)RegionCode.jp].isOn = true;
                StartCoroutine(PostRegionData((int)RegionCode.jp));
                break;
            case CloudRegionCode.au:
                regionsToogle[(int)RegionCode.au].isOn = true;
                StartCoroutine(PostRegionData((int)RegionCode.au));
                break;
        }
    }


    #endregion

    #region private or MainScreen Method
    void OnUserEnterMainScreen()
    {
        OnMessageReceved(ProfileSceneActionType.ENTER, null);
    }

    public void CheckIfNewItemsUnlocked()
    {
        OnMessageReceved(ProfileSceneActionType.ITEMS_UNLOCKED, null);
    }

    void CheckIfLevelUp()
    {
        OnMessageReceved(ProfileSceneActionType.LEVEL_UNLOCKED, null);
    }
    void ConnectUserToPhoton()
    {
        OnMessageReceved(ProfileSceneActionType.CONNECT, null);
    }

    void PlayMainScreenAnimation()
    {
        OnMessageReceved(ProfileSceneActionType.MAIN_SCREEN_ANIMATION, null);
    }

    void SetWeaponeContainer()
    {
        // Slots 0, 1 and 2 show the current rifle, pistol and grenade, so weaponeContainerList
        // needs at least three entries; CurrentWeaponList is indexed by WeaponType.
        weaponeContainerList[0].img.sprite=objectManager.GetSprite(TypeOfList.MainScreen, playerData.CurrentWeaponList()[(int)WeaponType.RIFLES].ItemName);
        weaponeContainerList[0].text.text = playerData.CurrentWeaponList()[(int)WeaponType.RIFLES].ItemDisplatName;

        weaponeContainerList[1].img.sprite=objectManager.GetSprite(TypeOfList.MainScreen, playerData.CurrentWeaponList()[(int)WeaponType.PISTOLS].ItemName);
        weaponeContainerList[1].text.text = playerData.CurrentWeaponList()[(int)WeaponType.PISTOLS].ItemDisplatName;

        weaponeContainerList[2].img.sprite=objectManager.GetSprite(TypeOfList.MainScreen, playerData.CurrentWeaponList()[(int)WeaponType.GRENADE].ItemName);
        weaponeContainerList[2].text.text = playerData.CurrentWeaponList()[(int)WeaponType.GRENADE].ItemDisplatName;
    }
    /// <summary>
    /// Toogle button callack for different region
    /// all regions toogle button are set to this
    /// call back method
    /// </summary>
    /// <param name="toogle"></param>
    public void UpdateRegion(CustomToogle toogle)
    {
        if (toogle.isOn)
        {
            // The label is updated even when the choice matches the current region.
            currentRegion.text = string.Empty + regions[toogle.buttonNo];
            // Awake and OnJoinedLobby switch the toggle of the current region on, which is no new choice.
            if (regions[toogle.buttonNo] == NetworkManager.instance.regionSelected)
                return;
            // The saved value is what Awake restores on the next launch; the popup then closes and
            // the reconnect starts.
            NetworkManager.instance.SetUpPlayerRegion(regions[toogle.buttonNo]);
            PlayerPrefs.SetString("USER_DEFAULT_REGION", string.Empty + regions[toogle.buttonNo]);
            ToogleAllRegions();
            ConnectToNewRegionAgain();

            SendAnalyticsEvent("Region", new Dictionary<string, object> {
                { "Player", DataManager.instance.playerProfile.PlayerId },
                { "Region Selected", regions[toogle.buttonNo].ToString() },
            });
        }
    }

    /// <summary>
    /// This method is on->off the 
    /// popup for user to select the
    /// region.Called when user click
    /// select region button
    /// </summary>
    public void ToogleAllRegions()
    {
        // Each call flips between popup shown with button hidden and the reverse, so two calls
        // return to the starting state.
        if (!selectRegionPopup.activeSelf)
        {
            selectRegionPopup.SetActive(true);
            selectRegionButton.SetActive(false);
        }
        else
        {
            selectRegionPopup.SetActive(false);
            selectRegionButton.SetActive(true);
        }
    }

    public void ConnectToNewRegionAgain()
    {
        // The flag must be set before Disconnect, because OnDisconnectedFromPhoton reads it to
        // decide whether to reconnect.
        connectingToNewRegion = true;
        PhotonNetwork.Disconnect();
    }

    void OnDisconnectedFromPhoton()
    {
        if (connectingToNewRegion)
        {
            // Reconnects to the region set in UpdateRegion, then clears the flag so a later
            // unrelated disconnect stays down.
            NetworkManager.instance.Connect(true);
            connectingToNewRegion = false;
            loadingScene.ShowLoading();
        }
    }

    public void OnWeaponContainerClicked()
    {
        // Opens the store screen with MarketType.NON.
        Mirinia.Smokehead.UI.ScreenManager.instance.SetScreen(ScreenPanel.STORE_SCREEN, MarketType.NON);
    }

    public void OnChatScreenClicked()
    {
        // The null and active checks make repeated taps do nothing and send the Chat analytics
        // event once per opening.
        if (chatScreen != null && !chatScreen.activeSelf)
        {
            chatScreen.SetActive(true);
            SendAnalyticsEvent("Chat", new Dictionary<string, object> {
                { "Player", DataManager.instance.playerProfile.PlayerId }
            });
        }
    }

    public void OnHelpScreenClicked()
    {
        if (helpScreen != null && !helpScreen.activeSelf)
        {
            helpScreen.SetActive(true);
        }
    }

    public void OnStarterClaim()
    {
        // Writing 1 makes later NEW_USER_CLAIM messages skip the starter pack.
        PlayerPrefs.SetInt("NEW_USER", 1);
        starterPack.SetActive(false);
        // The intro animation starts 0.2 seconds later, called by name through Invoke.
        Invoke("PlayMainScreenAnimation", 0.2f);
    }
    #endregion

    /// <summary>
    /// Inspector-editable pair of image and label for one weapon slot on the main screen.
    /// </summary>
    [Serializable]
    struct WeaponeContainer
    {
        public Image img;
        public Text text;
    }

}
