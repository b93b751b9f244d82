/*
 * Runs the game's startup sync with a backend. It checks the game version, then brings each store
 * and economy catalogue in from the server or from copies saved on the device. The catalogues are
 * weapons, accessories, outfits, characters, achievements, gold, cash and energy. After that it
 * registers or reloads the player. GetDataFromServer starts LoadData, which lets the version check
 * finish before choosing between raising the registration event and calling the register endpoint.
 * The catalogue loaders run as parallel coroutines that share the count field, and the version
 * check waits for count to reach MAX_COUNT before saving new version data. Requests and replies
 * pass through UnityUtility's encrypt and decrypt helpers and JSON.NET, results go to DataManager,
 * and progress is reported through static events such as SetDataText.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;
using SampleClassLibrary;
using Newtonsoft.Json;
using Mirinia.Smokehead.Stats;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable;
using Mirinia.Smokehead.UI.Market;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.Store;

public class ServerDataManager: MonoBehaviour
{
    /// <summary>
    /// Shape of the decrypted reply from the version status endpoint. An empty error means data
    /// holds newer version numbers to compare with the local ones. The ad value goes to
    /// DataManager's ad settings, and gameVersionSettings is forwarded to listeners and checked for
    /// a forced update.
    /// </summary>
    [System.Serializable]
    public class ServerVersionData
    {
        public string error;
        public VersionScriptableData data;
        public string ad;
        public GameVersionSettings gameVersionSettings;
    }


    #region Variable

    /// <summary>
    /// Number of catalogue categories that LoadVersionDependableDataFromServer counts. It has
    /// fifteen branches, and each adds one to count exactly once on every path. Adding or removing
    /// a category means changing this value too, or the wait loop in the version check never ends
    /// or ends early.
    /// </summary>
    private const int MAX_COUNT = 15;

    /// <summary>
    /// PlayerPrefs key set to 1 once a server version record has been saved. While the key is
    /// absent PlayerPrefs.GetInt returns 0, and the version data starts from DataManager's reset
    /// state.
    /// </summary>
    public const string VERSION_DATA = "versionDataLoaded";

    /// <summary>
    /// PlayerPrefs keys for the player's identity, which read as 0 or an empty string when never
    /// written. SetPlayerProfile copies the email, the name and the three social fields from these
    /// keys over whatever the server sent.
    /// </summary>
    public const string  PLAYER_REGISTERED  = "register";
    public const string  PLAYER_EMAIL_ID    = "email_ID";
    public const string  PLAYER_NAME        = "name";
    public const string  PLAYER_FB_FIRST_NAME = "fbFirstName";
    public const string  PLAYER_FB_LAST_NAME  = "fbLastName";
    public const string  PLAYER_FB_USER_ID  = "fbUserID";
    public const string  GUEST_USER         = "guestUser";

    /// <summary>
    /// Read by SetDataFromPlayerData and PostPlayerDataToServer. The registration path gives its
    /// parsed data to DataManager and does not write this field itself.
    /// </summary>
    public PlayerData playerData;
    private DataManager dataManager;

    /// <summary>
    /// Supplies PlayerId as the email form field for the energy request and for both post methods.
    /// The whole object is serialized when the profile is posted.
    /// </summary>
    public PlayerProfile playerProfile;

    /// <summary>
    /// Achievement list whose entries SetAchivementFromPlayerData refreshes and marks as claimed.
    /// </summary>
    [SerializeField]
    private AchivementsListScriptable achivementList;

    [SerializeField]
    private PlayerMissionData playerMissionData;

    /// <summary>
    /// Number of catalogue categories finished in the current sync. Every path of every loader adds
    /// one, and the version check polls this value against MAX_COUNT.
    /// </summary>
    int count;
    /// <summary>
    /// Set by LoadVersionDataFromServer. It is false after a forced update, which stops LoadData
    /// before any player registration.
    /// </summary>
    bool isDataLoaded;

    /// <summary>
    /// These events are static, so subscribers hear from any instance and must unsubscribe
    /// themselves. Every raise is guarded by a null check, so with no subscriber that step is
    /// skipped without error.
    /// </summary>
    public static event System.Action SendInitRegistrationMsg;
    public static event System.Action SendPlayerDataLoadFailMsg;
    public static event System.Action<CurrentEnergyDataFromServer, LocalEnergyCallback> OnLocalEnergyLoadedFromServer;
    public static event System.Action<string> SetDataText;
    public static event System.Action<GameVersionSettings> SendNewGameVersionMsg;

    #endregion Variable

    #region Public Methods

	/// <summary>
	/// Entry point of the startup sync. It is the only place dataManager is assigned, so it must
	/// run before RegisterPlayer, LoadMissionData or any other method that uses DataManager.
	/// </summary>
	public void GetDataFromServer()
	{
        dataManager = DataManager.instance;
        RegisterScreen.playLoadingAnimation = true;
        StartCoroutine(LoadData());
	}

    /// <summary>
    /// Runs the version phase as a nested coroutine and resumes only when it finishes. Player data
    /// is therefore never requested while the catalogue loads are still being started or waited on.
    /// </summary>
    IEnumerator LoadData()
    {
        yield return StartCoroutine(LoadVersionDataFromServer());

        if (!isDataLoaded)
        {
            yield break;
        }

        // A missing key reads as 0, so a first launch takes the registration branch. A registered
        // player goes straight to the register endpoint, whose reply carries that player's
        // existing data.
        int isRegistered = PlayerPrefs.GetInt(PLAYER_REGISTERED);
        if (isRegistered == 0)
        {
            // The loading flag is cleared only inside this null check, just before the
            // registration event is raised.
            if (SendInitRegistrationMsg != null)
            {
                RegisterScreen.playLoadingAnimation = false;
                SendInitRegistrationMsg();
            }
        }
        else
        {
            // Returning players wait here for the register call, which both registers them and
            // downloads their saved profile and data.
            yield return StartCoroutine(RegisterPlayerToServer());
        }
    }

    /// <summary>
    /// Loads the local version record first, then asks the server. A transport error or a
    /// server-side error keeps the local data, while an empty error with new version numbers starts
    /// category downloads. A forced update ends the phase without loading any catalogues.
    /// </summary>
    IEnumerator LoadVersionDataFromServer()
    {
        if (SetDataText != null)
        {
            SetDataText("Checking Version");
        }
        // Comparing with 1 turns the stored int into a flag. Any other stored value, including the
        // default 0, counts as never saved.
        bool isDataLoadedEarlier = PlayerPrefs.GetInt(VERSION_DATA) ==1? true: false;

        // Whichever branch runs, dataManager.versionData becomes the baseline for later
        // comparisons. After a reset, every server version that differs from it starts a download.
        if (isDataLoadedEarlier)
        {
            dataManager.LoadVersionDataFromLocal();
        }else
        {
            dataManager.ResetVersionData();
        }

        WWWForm form = new WWWForm();
        // The client's version value is sent encrypted in the gameVersion field.
        form.AddField("gameVersion", UnityUtility.EncryptData(110f));
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/status", form);

        yield return www;
        if (www.error == null)
        {
            // The whole response body is encrypted, so it is decrypted to JSON before being mapped
            // onto ServerVersionData.
            ServerVersionData serverVersionData = JsonConvert.DeserializeObject<ServerVersionData>(UnityUtility.DecryptData(www.text));

            // Listeners get the version settings before the forced-update check, so an update
            // prompt can be shown even when loading stops here.
            if (SendNewGameVersionMsg != null)
            {
                SendNewGameVersionMsg(serverVersionData.gameVersionSettings);
            }

            // With a forced update, isDataLoaded stays false and nothing more is loaded or saved.
            // The local version data loaded above stays in place.
            if (serverVersionData.gameVersionSettings.updateForceFully)
            {
                isDataLoaded = false;

                yield break;
            }

            isDataLoaded = true;

            // An empty error string marks a reply that carries a new version record. Any other
            // value, including null, takes the else branch and keeps the local versions.
            if (serverVersionData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Version Validated");
                }

                // Server versions are compared with local ones. For example, a server gun version
                // of 4 against a local 3 starts the gun download, while equal numbers load the
                // saved copy and count it at once.
                LoadVersionDependableDataFromServer(serverVersionData.data, dataManager.versionData);

                // Waits one frame at a time until all fifteen categories have reported. Because of
                // this wait, the version record below is written only after every category
                // coroutine has finished.
                while (count < MAX_COUNT)
                {

                    yield return null;
                }

                // Only now is the server's version record adopted, written locally and flagged. If
                // the app stops during the wait, the next launch compares against the old record
                // again.
                dataManager.SetVersionData(serverVersionData.data);
                dataManager.SaveVersionScriptableDataToLocal();
                dataManager.SetServerAdSettings(serverVersionData.ad);

                PlayerPrefs.SetInt(VERSION_DATA, 1);
            }
            else
            {
                if (SetDataText != null)
                {
                    SetDataText("Version OK");
                }

                // Passing the same object twice makes every comparison equal, so no downloads
                // start. Each category reloads its saved copy if its flag is set, and count
                // reaches 15 before this call returns.
                LoadVersionDependableDataFromServer(dataManager.versionData, dataManager.versionData);
            }
        }
        else
        {
            if (SetDataText != null)
            {
                SetDataText("Local Version");
            }

            // Offline, the game goes on with its local data; the player's own data is asked for next.
            isDataLoaded = true;
            // Same single-object call as the server-error branch, so every category comes from
            // device storage.
            LoadVersionDependableDataFromServer(dataManager.versionData, dataManager.versionData);
        }
    }

    /// <summary>
    /// Runs the fifteen category checks in a fixed order. A changed version starts that category's
    /// download coroutine, which adds to count when it finishes. An unchanged version loads the
    /// device copy if one was saved and adds to count at once. The two parameters only supply the
    /// version numbers to compare.
    /// </summary>
    void LoadVersionDependableDataFromServer(VersionScriptableData newVersionData, VersionScriptableData oldVersionData)
    {
        // Each category counts once it is loaded; a new load waits for all of them again.
        count = 0;
        if (newVersionData.store_bullet_version != oldVersionData.store_bullet_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing bullet data...");
            }

            StartCoroutine(LoadBulletDataFromServer());
        }
        else
        {
            // Each category's flag key here must match the key its download coroutine sets,
            // character for character, or the saved copy is never reloaded.
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("bulletDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing bullet data...");
                }

                dataManager.LoadBulletDataScriptableDataFromLocal();
            }


            // Counted even when no saved copy exists; in that case DataManager keeps whatever
            // bullet data it already holds.
            count ++;
        }

		if (newVersionData.store_grenade_version != oldVersionData.store_grenade_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Grenades data...");
            }

            StartCoroutine(LoadGrenadeDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("grenadeDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Grenades data...");
                }

                dataManager.LoadGrenadeScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_gun_version != oldVersionData.store_gun_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Guns data...");
            }

            StartCoroutine(LoadGunDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("gunDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Guns data...");
                }

                dataManager.LoadGunScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_knife_version != oldVersionData.store_knife_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Knife data...");
            }

            StartCoroutine(LoadKnifeDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("knifeDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Knife data...");
                }

                dataManager.LoadKnifeScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_scope_version != oldVersionData.store_scope_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Scope data...");
            }

            StartCoroutine(LoadScopeDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("scopeDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Scope data...");
                }

                dataManager.LoadScopeScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_silencer_version != oldVersionData.store_silencer_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Silencer data...");
            }

            StartCoroutine(LoadSilencerDataFromServer());
        }
        else
        {
            // The key is spelled scilencerDataLoadeds both here and in LoadSilencerDataFromServer,
            // and the two must stay identical.
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("scilencerDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Silencer data...");
                }

                dataManager.LoadSilencerScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_tactical_version != oldVersionData.store_tactical_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Tactical data...");
            }

            StartCoroutine(LoadTacDeviceDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("tacDeviceDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Tactical data...");
                }

                dataManager.LoadTacticalDeviceScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_texture_version != oldVersionData.store_texture_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Texture data...");
            }

            StartCoroutine(LoadTextureDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("textureDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Texture data...");
                }

                dataManager.LoadWeaponeTextureDataScriptableDataFromLocal();
            }

			count ++;
		}

		// Jackets, masks and characters compare fields named store_*_data instead of *_version,
		// but they follow the same branch and counting rule.
		if (newVersionData.store_jacket_data != oldVersionData.store_jacket_data)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Jackets data...");
            }

            StartCoroutine(LoadJacketDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("jacketDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Jackets data...");
                }

                dataManager.LoadJacketScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_mask_data != oldVersionData.store_mask_data)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Masks data...");
            }

            StartCoroutine(LoadMaskDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("maskDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Masks data...");
                }

                dataManager.LoadMaskScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.store_character_data != oldVersionData.store_character_data)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Character data...");
            }

            StartCoroutine(LoadCharacterDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("characterDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Character data...");
                }

                dataManager.LoadCharacterScriptableDataFromLocal();
            }

			count ++;
		}

		// From here on the categories are achievements and the three market lists instead of store
		// items, and each still adds exactly one to count.
		if (newVersionData.achievement_version != oldVersionData.achievement_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Achivements data...");
            }

            StartCoroutine(LoadAchivementCompleteDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("achivementDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Achivements data...");
                }

                dataManager.LoadAchivementListDataScriptableDataFromLocal();
            }

			count ++;
		}

		if (newVersionData.gold_version != oldVersionData.gold_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Gold data...");
            }

            StartCoroutine(LoadGoldCompleteDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("goldsDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Gold data...");
                }

                dataManager.LoadGoldListDataScriptableDataFromLocal();
            }

			count ++;
		}
						
        if (newVersionData.cash_version != oldVersionData.cash_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Cash data...");
            }

            StartCoroutine(LoadCashCompleteDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("cashDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Cash data...");
                }

                dataManager.LoadCashListDataScriptableDataFromLocal();
            }

            count ++;
        }
                    
        // Energy is the fifteenth category, so when nothing needs downloading its count++ is the
        // one that brings count to MAX_COUNT.
        if (newVersionData.energy_version != oldVersionData.energy_version)
        {
            if (SetDataText != null)
            {
                SetDataText("Syncing Energy data...");
            }

            StartCoroutine(LoadEnergyCompleteDataFromServer());
        }
        else
        {
            bool isDataLoadedEarlier = PlayerPrefs.GetInt("energyDataLoadeds") == 1 ? true : false;
            if (isDataLoadedEarlier)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Energy data...");
                }

                dataManager.LoadEnergyListDataScriptableDataFromLocal();
            }

            count ++;
        }
    }

    /// <summary>
    /// Downloads the bullet catalogue. The saved-copy flag is read before the request, so the
    /// fallback choice uses the state at the start. The reply is a ServerData wrapper whose data
    /// field is itself a JSON string, so it is parsed a second time into the typed list.
    /// </summary>
    IEnumerator LoadBulletDataFromServer()
    {
        bool isBulletDataLoadedEarlier = PlayerPrefs.GetInt("bulletDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/bullet/get");
        yield return www;
        if (www.error == null)
        {
            if (SetDataText != null)
            {
                // This status line appears once the transfer succeeds, before the server's error
                // field is checked.
                SetDataText("Latest Bullet data Loaded...");
            }
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                // The list becomes an array for DataManager and is saved to the device. The flag
                // is then set, so later launches with an unchanged version can load the list
                // locally.
                List<BulletData> list = JsonConvert.DeserializeObject<List<BulletData>>(serverStoreData.data);
                dataManager.SetBulletScriptableData(list.ToArray());
                dataManager.SaveBulletScriptableDataToLocal();
                PlayerPrefs.SetInt("bulletDataLoadeds", 1);


                count += 1;
            }
            else
            {
                // On a server-side error the saved copy is used only if one exists. Otherwise the
                // category keeps its current in-memory data but still counts as done.
                if (isBulletDataLoadedEarlier)
                {
                    dataManager.LoadBulletDataScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isBulletDataLoadedEarlier)
            {
                dataManager.LoadBulletDataScriptableDataFromLocal();
            }

            // A transport error also counts, so a failed request still adds its one to count.
            count += 1;
        }
    }

    /// <summary>
    /// Grenade catalogue download with the same three outcomes as the bullet loader. Here the
    /// status line is shown only after the server reports no error.
    /// </summary>
    IEnumerator LoadGrenadeDataFromServer()
    {
        bool isGrenadeDataLoadedEarlier = PlayerPrefs.GetInt("grenadeDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/grenade/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Grenade Data Loaded...");
                }
                // Parsed into GrenadeScriptableData objects, which SetGrenadeData later looks up
                // by ID to mark purchases.
                List<GrenadeScriptableData> list = JsonConvert.DeserializeObject<List<GrenadeScriptableData>>(serverStoreData.data);
                dataManager.SetGrenadeScriptableData(list.ToArray());
                dataManager.SaveGrenadeScriptableDataToLocal();
                PlayerPrefs.SetInt("grenadeDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isGrenadeDataLoadedEarlier)
                {
                    dataManager.LoadGrenadeScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isGrenadeDataLoadedEarlier)
            {
                dataManager.LoadGrenadeScriptableDataFromLocal();
            }

            count += 1;
        }
    }


    /// <summary>
    /// Gun catalogue download. The GunScriptableData entries saved here are the ones SetGunData
    /// later fetches by gunID and fills with each gun's accessory choices.
    /// </summary>
    IEnumerator LoadGunDataFromServer()
    {
        bool isGunDataLoadedEarlier = PlayerPrefs.GetInt("gunDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/gun/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Gun data Loaded...");
                }
                List<GunScriptableData> list = JsonConvert.DeserializeObject<List<GunScriptableData>>(serverStoreData.data);
                dataManager.SetGunScriptableData(list.ToArray());
                dataManager.SaveGunScriptableDataToLocal();
                PlayerPrefs.SetInt("gunDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isGunDataLoadedEarlier)
                {
                    dataManager.LoadGunScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isGunDataLoadedEarlier)
            {
                dataManager.LoadGunScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Knife catalogue download with the standard fallback: the server list if valid, otherwise the
    /// saved copy if its flag is set, and one count on every path.
    /// </summary>
    IEnumerator LoadKnifeDataFromServer()
    {
        bool isKnifeDataLoadedEarlier = PlayerPrefs.GetInt("knifeDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/knife/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Knife data Loaded...");
                }
                List<KnifeScriptableData> list = JsonConvert.DeserializeObject<List<KnifeScriptableData>>(serverStoreData.data);
                dataManager.SetKnifeScriptableData(list.ToArray());
                dataManager.SaveKnifeScriptableDataToLocal();
                PlayerPrefs.SetInt("knifeDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isKnifeDataLoadedEarlier)
                {
                    dataManager.LoadKnifeScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isKnifeDataLoadedEarlier)
            {
                dataManager.LoadKnifeScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Scope catalogue download; its entries are what GetScopeData returns when purchased scopes
    /// are marked.
    /// </summary>
    IEnumerator LoadScopeDataFromServer()
    {
        bool isScopeDataLoadedEarlier = PlayerPrefs.GetInt("scopeDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/scope/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Scope data Loaded...");
                }
                List<ScopeData> list = JsonConvert.DeserializeObject<List<ScopeData>>(serverStoreData.data);
                dataManager.SetScopeScriptableData(list.ToArray());
                dataManager.SaveScopeScriptableDataToLocal();
                PlayerPrefs.SetInt("scopeDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isScopeDataLoadedEarlier)
                {
                    dataManager.LoadScopeScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isScopeDataLoadedEarlier)
            {
                dataManager.LoadScopeScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Silencer catalogue download. Its flag key uses the spelling scilencerDataLoadeds, shared
    /// with the version-equal branch.
    /// </summary>
    IEnumerator LoadSilencerDataFromServer()
    {
        bool isSilencerDataLoadedEarlier = PlayerPrefs.GetInt("scilencerDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/silencer/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Silencer Loaded...");
                }
                List<SilencerData> list = JsonConvert.DeserializeObject<List<SilencerData>>(serverStoreData.data);
                dataManager.SetSilencerScriptableData(list.ToArray());
                dataManager.SaveSilencerScriptableDataToLocal();
                PlayerPrefs.SetInt("scilencerDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isSilencerDataLoadedEarlier)
                {
                    dataManager.LoadSilencerScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isSilencerDataLoadedEarlier)
            {
                dataManager.LoadSilencerScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Tactical device catalogue download, parsed into TacticalDevice entries.
    /// </summary>
    IEnumerator LoadTacDeviceDataFromServer()
    {
        bool isTacDeviceDataLoadedEarlier = PlayerPrefs.GetInt("tacDeviceDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/tactical/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Tac Device data Loaded...");
                }
                List<TacticalDevice> list = JsonConvert.DeserializeObject<List<TacticalDevice>>(serverStoreData.data);
                dataManager.SetTacticalDeviceScriptableData(list.ToArray());
                // The save call's name differs in letter case from the matching load call; both
                // are DataManager methods and are used as they stand.
                dataManager.SaveTacticaldeviceScriptableDataToLocal();
                PlayerPrefs.SetInt("tacDeviceDataLoadeds", 1);


                count += 1;
            }
            else
            {
                if (isTacDeviceDataLoadedEarlier)
                {
                    dataManager.LoadTacticalDeviceScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isTacDeviceDataLoadedEarlier)
            {
                dataManager.LoadTacticalDeviceScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Weapon texture catalogue download, parsed into WeaponeTexture entries that
    /// GetWeaponTextureData later returns.
    /// </summary>
    IEnumerator LoadTextureDataFromServer()
    {
        bool isTextureDataLoadedEarlier = PlayerPrefs.GetInt("textureDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/texture/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Textures data Loaded...");
                }
                List<WeaponeTexture> list = JsonConvert.DeserializeObject<List<WeaponeTexture>>(serverStoreData.data);
                dataManager.SetWeaponeTextureScriptableData(list.ToArray());
                dataManager.SaveWeaponTextureScriptableDataToLocal();
                PlayerPrefs.SetInt("textureDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isTextureDataLoadedEarlier)
                {
                    dataManager.LoadWeaponeTextureDataScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isTextureDataLoadedEarlier)
            {
                dataManager.LoadWeaponeTextureDataScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Jacket catalogue download. As with bullets, the status line is shown on any successful
    /// transfer, before the error field is checked.
    /// </summary>
    IEnumerator LoadJacketDataFromServer()
    {
        bool isJacketDataLoadedEarlier = PlayerPrefs.GetInt("jacketDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/jacket/get");
        yield return www;
        if (www.error == null)
        {
            if (SetDataText != null)
            {
                SetDataText("Latest Jackets data Loaded...");
            }
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                List<JacketScriptableData> list = JsonConvert.DeserializeObject<List<JacketScriptableData>>(serverStoreData.data);
                dataManager.SetJacketScriptableData(list.ToArray());
                dataManager.SaveJacketScriptableDataToLocal();
                PlayerPrefs.SetInt("jacketDataLoadeds", 1);
                count += 1;
            }
            else
            {
                if (isJacketDataLoadedEarlier)
                {
                    dataManager.LoadJacketScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isJacketDataLoadedEarlier)
            {
                dataManager.LoadJacketScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Mask catalogue download; the entries saved here are the ones SetMaskData marks as purchased.
    /// </summary>
    IEnumerator LoadMaskDataFromServer()
    {
        bool isMaskDataLoadedEarlier = PlayerPrefs.GetInt("maskDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/mask/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Mask data Loaded...");
                }
                List<MaskScriptableData> list = JsonConvert.DeserializeObject<List<MaskScriptableData>>(serverStoreData.data);
                dataManager.SetMaskScriptableData(list.ToArray());
                dataManager.SaveMaskScriptableDataToLocal();
                PlayerPrefs.SetInt("maskDataLoadeds", 1);


                count += 1;
            }
            else
            {
                if (isMaskDataLoadedEarlier)
                {
                    dataManager.LoadMaskScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isMaskDataLoadedEarlier)
            {
                dataManager.LoadMaskScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Character catalogue download, with the same one-count-per-path rule as the other loaders.
    /// </summary>
    IEnumerator LoadCharacterDataFromServer()
    {
        bool isCharacterDataLoadedEarlier = PlayerPrefs.GetInt("characterDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/store/character/get");
        yield return www;
        if (www.error == null)
        {
            ServerData serverStoreData = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (serverStoreData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Character data...");
                }
                List<CharacterScriptableData> list = JsonConvert.DeserializeObject<List<CharacterScriptableData>>(serverStoreData.data);
                dataManager.SetCharacterScriptableData(list.ToArray());
				dataManager.SaveCharacterScriptableDataToLocal();
				PlayerPrefs.SetInt("characterDataLoadeds", 1);


				count += 1;
			}
			else
			{
                if (isCharacterDataLoadedEarlier)
                {
                    dataManager.LoadCharacterScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isCharacterDataLoadedEarlier)
            {
                dataManager.LoadCharacterScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Achievement download. Unlike the store loaders, its data string is a single achievement list
    /// object instead of an array. Parsing and handing the result to DataManager are done by
    /// LoadAchivementCompleteData.
    /// </summary>
    IEnumerator LoadAchivementCompleteDataFromServer()
    {
        bool isAchivementDataLoadedEarlier = PlayerPrefs.GetInt("achivementDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/achievement/get");
        yield return www;
        if (www.error == null)
        {
            ServerData dataFromServer = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (dataFromServer.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Achivement data Loaded...");
                }
                LoadAchivementCompleteData(dataFromServer.data);
                dataManager.SaveAchivementListScriptableDataToLocal();
                PlayerPrefs.SetInt("achivementDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isAchivementDataLoadedEarlier)
                {
                    dataManager.LoadAchivementListDataScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isAchivementDataLoadedEarlier)
            {
                dataManager.LoadAchivementListDataScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Parses one AchivementsListScriptable from a JSON string and gives it to DataManager. The
    /// local variable shadows the serialized achivementList field, so that field is not changed
    /// here.
    /// </summary>
    public void LoadAchivementCompleteData(string data)
    {
        AchivementsListScriptable achivementList = JsonConvert.DeserializeObject<AchivementsListScriptable>(data);
        dataManager.SetAchivement(achivementList);
    }

    /// <summary>
    /// Gold, cash and energy data share the MarketItem shape. Each of these three helpers parses a
    /// JSON array of items and passes an array to DataManager, and they are public so other code
    /// can call them directly.
    /// </summary>
    public void LoadCashData(string data)
    {
        List<MarketItem> marketItem = JsonConvert.DeserializeObject<List<MarketItem>>(data);
        dataManager.SetCashData(marketItem.ToArray());
    }

    public void LoadGoldData(string data)
    {
        List<MarketItem> marketItem = JsonConvert.DeserializeObject<List<MarketItem>>(data);
        dataManager.SetGoldData(marketItem.ToArray());
    }

    public void LoadEnergyData(string data)
    {
        List<MarketItem> marketItem = JsonConvert.DeserializeObject<List<MarketItem>>(data);
        dataManager.SetEnergyData(marketItem.ToArray());
    }

	/// <summary>
	/// Gold list download. Parsing is delegated to LoadGoldData, then DataManager saves the list
	/// and the goldsDataLoadeds flag is set.
	/// </summary>
	IEnumerator LoadGoldCompleteDataFromServer()
	{
        bool isGoldDataLoadedEarlier = PlayerPrefs.GetInt("goldsDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/gold/get");
		yield return www;
		if (www.error == null)
		{
            ServerData dataFromServer = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
			if (dataFromServer.error == string.Empty)
			{
				if (SetDataText != null)
				{
					SetDataText("Latest Gold data Loaded...");
				}
                LoadGoldData(dataFromServer.data);
                dataManager.SaveGoldListScriptableDataToLocal();
                PlayerPrefs.SetInt("goldsDataLoadeds", 1);

                count += 1;
			}
			else
			{
                if (isGoldDataLoadedEarlier)
                {
                    dataManager.LoadGoldListDataScriptableDataFromLocal();
                }

                count += 1;
            }
		}
		else
		{
            if (isGoldDataLoadedEarlier)
            {
                dataManager.LoadGoldListDataScriptableDataFromLocal();
            }
            
            count += 1;
		}
	}

    /// <summary>
    /// Cash list download. Its status text reads Loading instead of Loaded and is shown before
    /// LoadCashData runs.
    /// </summary>
    IEnumerator LoadCashCompleteDataFromServer()
    {
        bool isCashDataLoadedEarlier = PlayerPrefs.GetInt("cashDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/cash/get");
        yield return www;
        if (www.error == null)
        {
            ServerData dataFromServer = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
            if (dataFromServer.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Latest Cash data Loading...");
                }
                LoadCashData(dataFromServer.data);
                dataManager.SaveCashListScriptableDataToLocal();
                PlayerPrefs.SetInt("cashDataLoadeds", 1);

                count += 1;
            }
            else
            {
                if (isCashDataLoadedEarlier)
                {
                    dataManager.LoadCashListDataScriptableDataFromLocal();
                }

                count += 1;
            }
        }
        else
        {
            if (isCashDataLoadedEarlier)
            {
                dataManager.LoadCashListDataScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Energy price list download, the last counted category, using LoadEnergyData to parse the
    /// market items.
    /// </summary>
    IEnumerator LoadEnergyCompleteDataFromServer()
    {
        bool isEnergyDataLoadedEarlier = PlayerPrefs.GetInt("energyDataLoadeds") == 1? true: false;
        WWW www = new WWW("http://gameserver.example/api/v1/gamedata/energy/get");
        yield return www;
        if (www.error == null)
        {
           
                ServerData dataFromServer = JsonConvert.DeserializeObject<ServerData>(UnityUtility.DecryptData(www.text));
                if (dataFromServer.error == string.Empty)
                {
                    if (SetDataText != null)
                    {
                        SetDataText("Latest Energy data Loaded...");
                    }
                    LoadEnergyData(dataFromServer.data);
                    dataManager.SaveEnergyListScriptableDataToLocal();
                    PlayerPrefs.SetInt("energyDataLoadeds", 1);

                    count += 1;
                }
                else
                {
                    if (isEnergyDataLoadedEarlier)
                    {
                        dataManager.LoadEnergyListDataScriptableDataFromLocal();
                    }

                    count += 1;
                }
        }
        else
        {
            if (isEnergyDataLoadedEarlier)
            {
                dataManager.LoadEnergyListDataScriptableDataFromLocal();
            }

            count += 1;
        }
    }

    /// <summary>
    /// Public entry for registering from the UI. It turns the loading animation on and runs the
    /// same coroutine that LoadData uses for returning players.
    /// </summary>
    public void RegisterPlayer()
    {
        RegisterScreen.playLoadingAnimation = true;

        StartCoroutine(RegisterPlayerToServer());
    }

    /// <summary>
    /// Sends the stored email, which is empty if never saved, and receives the player's data and
    /// profile as two JSON strings. On success both are parsed, handed to DataManager, saved and
    /// applied to the catalogues. Any server or transport error raises SendPlayerDataLoadFailMsg
    /// instead.
    /// </summary>
    IEnumerator RegisterPlayerToServer()
    {
        string emailID  = PlayerPrefs.GetString(PLAYER_EMAIL_ID);

        WWWForm form    = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(emailID));

        WWW www = new WWW("http://gameserver.example/api/v1/player/register", form);
        yield return www;
        if(www.error == null)
        {
            DefaultPlayerDataFromServer serverData = JsonConvert.DeserializeObject<DefaultPlayerDataFromServer>(UnityUtility.DecryptData(www.text));
            if (serverData.error == string.Empty)
            {
                if (SetDataText != null)
                {
                    SetDataText("Syncing Profile ...");
                }

                // Data is set before the profile, and both are saved to the device before
                // SetDataFromPlayerData marks catalogue items.
                SetPlayerData(serverData.data.player_data);
                SetPlayerProfile(serverData.data.player_profile);

                dataManager.SavePlayerProfileScriptableDataToLocal();
                dataManager.SavePlayerDataScriptableDataToLocal();

                SetDataFromPlayerData();

                RegisterScreen.playLoadingAnimation = false;

                // The event used for first-time registration is raised again here after a
                // successful sync.
                if (SendInitRegistrationMsg != null)
                {
                    SendInitRegistrationMsg();
                }
            }
            else
            {
                if (SendPlayerDataLoadFailMsg != null)
                {
                    SendPlayerDataLoadFailMsg();
                }
            }
        }
        else
        {
            if (SendPlayerDataLoadFailMsg != null)
            {
                SendPlayerDataLoadFailMsg();
            }
        }
    }

    #region Mission

    public void LoadMissionData()
    {
        StartCoroutine(LoadMissiontDataFromServer());
    }

    /// <summary>
    /// Fetches the player's missions by email. This request is not part of the counted catalogue
    /// sync, so nothing waits on it. On success the mission list and the refresh_after timer go
    /// into DataManager's mission data and are saved. On failure the saved copy is used only if
    /// missionDataLoadeds is 1.
    /// </summary>
    IEnumerator LoadMissiontDataFromServer()
    {
        bool isMissionDataLoadedEarlier = PlayerPrefs.GetInt("missionDataLoadeds") == 1? true: false;
        string emailID = PlayerPrefs.GetString(PLAYER_EMAIL_ID);

        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(emailID));
        WWW www = new WWW("http://gameserver.example/api/v1/mission/get", form);
        yield return www;
        if (www.error == null)
        {
            if (SetDataText != null)
            {
                // Shown on any successful transfer, even when the server then reports an error and
                // the local-mission text follows.
                SetDataText("Mission Loaded...");
            }
            ServerMissionData dataFromServer = JsonConvert.DeserializeObject<ServerMissionData>(UnityUtility.DecryptData(www.text));
            if (dataFromServer.error == string.Empty)
            {
                // The server list replaces the stored mission list outright.
                dataManager.playerMissionData.playerMissions = dataFromServer.data;
                dataManager.playerMissionData.timer = dataFromServer.refresh_after;
                dataManager.SaveMissionScriptableDataToLocal();
                PlayerPrefs.SetInt("missionDataLoadeds", 1);
            }
            else
            {
                if (SetDataText != null)
                {
                    SetDataText("Local Mission Loaded...");
                }

                if (isMissionDataLoadedEarlier)
                {
                    dataManager.LoadMissionScriptableDataFromLocal();
                }
            }
        }
        else
        {
            if (SetDataText != null)
            {
                SetDataText("Local Mission Loaded...");
            }

            if (isMissionDataLoadedEarlier)
            {
                dataManager.LoadMissionScriptableDataFromLocal();
            }
        }
    }
    #endregion

    #region Energy
    /// <summary>
    /// Public trigger for an energy check. The callback value is passed through untouched, so
    /// listeners can tell which request a result belongs to.
    /// </summary>
    public void LoadCurrentEnergy(LocalEnergyCallback callbackEnum)
    {
        StartCoroutine(LoadEnergyCurrentDataFromServer(callbackEnum));
    }

    /// <summary>
    /// Posts the profile's PlayerId in the email field, so playerProfile must be set before this
    /// runs. A valid reply raises OnLocalEnergyLoadedFromServer with the energy data and the
    /// caller's value. A server-side error raises nothing, and a transport error only logs the
    /// decrypted response text.
    /// </summary>
    IEnumerator LoadEnergyCurrentDataFromServer(LocalEnergyCallback callbackEnum)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));

        WWW www = new WWW("http://gameserver.example/api/v1/player/energy/get", form);
        yield return www;
        if (www.error == null)
        {
            LocalEnergy dataFromServer = JsonConvert.DeserializeObject<LocalEnergy>(UnityUtility.DecryptData(www.text));
            if (dataFromServer.error == string.Empty)
            {
                CurrentEnergyDataFromServer energy = dataFromServer.data;

                if (OnLocalEnergyLoadedFromServer != null)
                {
                    OnLocalEnergyLoadedFromServer(energy, callbackEnum);
                }
            }
        }
        else
        {
            Debug.Log(UnityUtility.DecryptData(www.text));
        }
    }
    #endregion Energy

    #region SetData


    /// <summary>
    /// Serializes the whole profile to JSON, encrypts it and posts it with the player ID. The reply
    /// is not read, so success and failure look the same to callers. Because it is public, callers
    /// can yield on it directly, unlike PostPlayerDataToServer.
    /// </summary>
    public IEnumerator PostPlayerProfileToServer()
    {
        string data = JsonConvert.SerializeObject(playerProfile);
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        form.AddField("data", UnityUtility.EncryptData(data));
        WWW www = new WWW("http://gameserver.example/api/v1/player/profile/set", form);
        yield return www;
        if (www.error == null)
        {
        }
    }

    /// <summary>
    /// Same post pattern applied to playerData, keyed by the profile's PlayerId.
    /// </summary>
    IEnumerator PostPlayerDataToServer()
    {
        string data = JsonConvert.SerializeObject(playerData);
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        form.AddField("data", UnityUtility.EncryptData(data));
        WWW www = new WWW("http://gameserver.example/api/v1/player/data/set", form);
        yield return www;
        if (www.error == null)
        {
        }
    }

    public void PostPlayerData()
    {
        StartCoroutine(PostPlayerDataToServer());
    }

    public void PostPlayerProfile()
    {
        StartCoroutine(PostPlayerProfileToServer());
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// Parses player data from the register reply. IsRegistered comes from the local register key,
    /// not from the server, so a player whose key is absent or 0 is stored as unregistered.
    /// </summary>
    public void SetPlayerData(string data)
    {
        PlayerData playerData = JsonConvert.DeserializeObject<PlayerData>(data);
        playerData.IsRegistered = PlayerPrefs.GetInt(PLAYER_REGISTERED) ==1? true: false;
        dataManager.SetPlayerData(playerData);
    }

    /// <summary>
    /// Each achievement first recomputes its current value, then every completed ID from playerData
    /// is found by linear search and that entry is marked claimed. For example, completed ["a2"]
    /// against entries a1, a2, a3 claims a2 and stops there. An ID with no matching entry is
    /// ignored, and no entry is unclaimed here.
    /// </summary>
    void SetAchivementFromPlayerData()
    {
        for (int i = 0; i < achivementList.achivementList.Length; i++)
        {
            achivementList.achivementList[i].SetCurrentValue();
        }

        for (int j = 0; j < playerData.completedAchivement.Count; j++)
        {
            for (int i = 0; i < achivementList.achivementList.Length; i++)
            {
                if (achivementList.achivementList[i].ID == playerData.completedAchivement[j])
                {
                    achivementList.achivementList[i].IsClaimed = true;

                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the profile from the server JSON, then replaces the ID, name and three social fields
    /// with values stored on the device. Absent keys become empty strings.
    /// </summary>
    public void SetPlayerProfile(string data)
    {
        PlayerProfile profile = JsonConvert.DeserializeObject<PlayerProfile>(data);
        profile.PlayerId            = PlayerPrefs.GetString(PLAYER_EMAIL_ID);
        profile.PlayerFBID          = PlayerPrefs.GetString(PLAYER_FB_USER_ID);
        profile.PlayerFBFirstName   = PlayerPrefs.GetString(PLAYER_FB_FIRST_NAME);
        profile.PlayerFBLastName    = PlayerPrefs.GetString(PLAYER_FB_LAST_NAME);

        profile.PlayerName          = PlayerPrefs.GetString(PLAYER_NAME);
        dataManager.SetPlayerProfile(profile);
    }
    /// <summary>
    /// Sets the data from player data.
    /// </summary>
    void SetDataFromPlayerData()
    {
        // Characters, masks and jackets come first, then accessories before guns, so purchased
        // accessories are marked before each gun's SetData call. Achievements come last.
        SetCharacterData();
        SetMaskData();
        SetJacketData();
        SetGunAccessoriesData();
        SetGunData();
        SetGrenadeData();
        SetAchivementFromPlayerData();
    }

    /// <summary>
    /// Marks every purchased character as purchased and unlocked, and as in use only if its ID
    /// matches CurrentCharacterID. For example, purchased c1 and c2 with current c2 leaves c1 not
    /// in use and c2 in use. Characters not in the purchased list keep their existing flags.
    /// </summary>
    void SetCharacterData()
    {
        for (int i = 0; i < playerData.purchasedCharacterIDList.Count; i++)
        {
            CharacterScriptableData characterData = dataManager.GetCharacter(playerData.purchasedCharacterIDList[i]);

            characterData.IsPurchased = true;
            characterData.IsUnlock = true;
            if (characterData.ItemID == playerData.CurrentCharacterID)
            {
                characterData.IsInUse = true;
            }
            else
            {
                characterData.IsInUse = false;
            }
        }
    }

    /// <summary>
    /// Same rule as for characters, applied to masks and CurrentMaskID.
    /// </summary>
    void SetMaskData()
    {
        for (int i = 0; i < playerData.purchasedMaskIDList.Count; i++)
        {
            MaskScriptableData maskData = dataManager.GetMask(playerData.purchasedMaskIDList[i]);
            maskData.IsPurchased = true;
            maskData.IsUnlock = true;
            if (maskData.ItemID == playerData.CurrentMaskID)
            {
                maskData.IsInUse = true;
            }
            else
            {
                maskData.IsInUse = false;
            }
        }
    }

    /// <summary>
    /// Same rule applied to jackets and CurrentJacketID.
    /// </summary>
    void SetJacketData()
    {
        for (int i = 0; i < playerData.purchasedJacketIDList.Count; i++)
        {
            JacketScriptableData jacketData = dataManager.GetJacket(playerData.purchasedJacketIDList[i]);
            jacketData.IsPurchased = true;
            jacketData.IsUnlock = true;
            if (jacketData.ItemID == playerData.CurrentJacketID)
            {
                jacketData.IsInUse = true;
            }
            else
            {
                jacketData.IsInUse = false;
            }
        }
    }

    /// <summary>
    /// A null purchase list leaves every grenade as it is, and an empty list has the same result
    /// through the loop.
    /// </summary>
    void SetGrenadeData()
    {
        if (playerData.purchasedGrenadeList == null)
        {
            return;
        }

        for (int i = 0; i < playerData.purchasedGrenadeList.Count; i++)
        {
            GrenadeScriptableData grenadeData = dataManager.GetGrenade(playerData.purchasedGrenadeList[i]);
            grenadeData.IsPurchased = true;
            grenadeData.IsUnlock = true;
            // The equipped grenade ID is read from CurrentWeaponIDList at the index given by
            // WeaponType.GRENADE's numeric value.
            if (grenadeData.ItemID == playerData.CurrentWeaponIDList[(int)WeaponType.GRENADE])
            {
                grenadeData.IsInUse = true;
            }
            else
            {
                grenadeData.IsInUse = false;
            }
        }
    }

    /// <summary>
    /// Each purchase record holds a gun ID plus that gun's chosen accessories. A gun is in use if
    /// it matches either the pistol slot or the rifle slot, so up to two guns can be in use at
    /// once.
    /// </summary>
    void SetGunData()
    {
        for (int i = 0; i < playerData.purchasedGunList.Count; i++)
        {
            GunScriptableData gunData = dataManager.GetGun(playerData.purchasedGunList[i].gunID);
            gunData.IsPurchased = true;
            gunData.IsUnlock = true;
            if (gunData.ItemID == playerData.CurrentWeaponIDList[(int)WeaponType.PISTOLS] || gunData.ItemID == playerData.CurrentWeaponIDList[(int)WeaponType.RIFLES])
            {
                gunData.IsInUse = true;
            }
            else
            {
                gunData.IsInUse = false;
            }
            // The five accessory choices are copied onto the gun before SetData is called on it.
            gunData.CurrentSilencerID = playerData.purchasedGunList[i].currentSilencerID;
            gunData.CurrentScopeID = playerData.purchasedGunList[i].currentScopeID;
            gunData.CurrentBulletID = playerData.purchasedGunList[i].currentBulletID;
            gunData.CurrentTextureID = playerData.purchasedGunList[i].currentTextureID;
            gunData.CurrentTacticalDeviceID = playerData.purchasedGunList[i].currentTacticalDeviceID;
            gunData.SetData();
        }
    }

    /// <summary>
    /// Applies the purchased ID lists for the five accessory categories, one call per category.
    /// </summary>
    void SetGunAccessoriesData()
    {
        SetGunAccessoriesData(GunAccessoriesCategory.Silencer, playerData.purchasedSilencerIDList);
        SetGunAccessoriesData(GunAccessoriesCategory.Scope, playerData.purchasedScopeIDList);
        SetGunAccessoriesData(GunAccessoriesCategory.Bullet, playerData.purchasedBulletIDList);
        SetGunAccessoriesData(GunAccessoriesCategory.Texture, playerData.purchasedTextureIDList);
        SetGunAccessoriesData(GunAccessoriesCategory.TacDevice, playerData.purchasedTacDeviceIDList);
    }

    /// <summary>
    /// Looks up each ID through the category's DataManager getter and skips any ID the getter
    /// returns null for. Purchased accessories are marked purchased and unlocked but never in use.
    /// Which accessory is fitted is tracked per gun through the Current IDs set in SetGunData.
    /// </summary>
    void SetGunAccessoriesData(GunAccessoriesCategory type, List<string> list)
    {
        switch (type)
        {
            case GunAccessoriesCategory.Silencer:
                for (int i = 0; i < list.Count; i++)
                {
                    Accessories accessoriData = dataManager.GetSilencerData(list[i]);
                    if (accessoriData == null)
                    {
                        continue;
                    }
                    accessoriData.IsPurchased = true;
                    accessoriData.IsInUse = false;
                    accessoriData.IsUnlock = true;
                }
                break;
            case GunAccessoriesCategory.Scope :
                for (int i = 0; i < list.Count; i++)
                {
                    Accessories accessoriData = dataManager.GetScopeData(list[i]);
                    if (accessoriData == null)
                    {
                        continue;
                    }
                    accessoriData.IsPurchased = true;
                    accessoriData.IsInUse = false;
                    accessoriData.IsUnlock = true;
                }
                break;
            case GunAccessoriesCategory.Bullet :
                for (int i = 0; i < list.Count; i++)
                {
                    Accessories accessoriData = dataManager.GetBulletData(list[i]);
                    if (accessoriData == null)
                    {
                        continue;
                    }
                    accessoriData.IsPurchased = true;
                    accessoriData.IsInUse = false;
                    accessoriData.IsUnlock = true;
                }
                break;
            case GunAccessoriesCategory.Texture :
                for (int i = 0; i < list.Count; i++)
                {
                    Accessories accessoriData = dataManager.GetWeaponTextureData(list[i]);
                    if (accessoriData == null)
                    {
                        continue;
                    }
                    accessoriData.IsPurchased = true;
                    accessoriData.IsInUse = false;
                    accessoriData.IsUnlock = true;
                }
                break;
            case GunAccessoriesCategory.TacDevice :
                for (int i = 0; i < list.Count; i++)
                {
                    Accessories accessoriData = dataManager.GetTacticleData(list[i]);
                    if (accessoriData == null)
                    {
                        continue;
                    }
                    accessoriData.IsPurchased = true;
                    accessoriData.IsInUse = false;
                    accessoriData.IsUnlock = true;
                }
                break;
        }
    }

    #endregion



    #endregion Public Monthods
}
