/*
 * Keeps the player's energy in step with a game server. It loads the current state on enable and
 * on resume, and it spends or adds energy through form posts. Every successful reply goes through
 * SetData, which raises OnEnergyChange. Between loads, Update counts the pack or refill timer down
 * locally and requests fresh data when the timer runs out, using isDataLoading to avoid
 * overlapping requests from that path.
 */
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Market;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnergyManager : MonoBehaviour
{
    public static event Action OnEnergyChange;
    public static event Action<EnergyAvilableCallback> OnEnergyAvilable;

    public bool isEnergyPackAvailable;
    public float energyPackRemainTime;
    public Mirinia.Smokehead.Player.Data.PlayerProfile playerProfile;
    public float energyCountTimer;
    public string timerCountDown;
    public bool isVideoAvailable;
    public int energyCount;
    public int energyRequiredToPlay;
    public bool isDataLoading = false;
    public AudioClip energyReduceAudioClip;
    AudioSource gameAudioSource;
    [SerializeField] CurrencyPopupManager popupManager;
    public PlayerEnergyScreen playerEnergyScreen;
    
    /// <summary>
    /// Looks up the click-sound object by tag once; if no object has that tag, the spend sound is
    /// skipped later.
    /// </summary>
    private void Awake()
    {
        var audioGO = GameObject.FindGameObjectWithTag(Tag.CLICK_SOUND_MANAGER);
        if (audioGO != null)
            gameAudioSource = audioGO.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable keeps the static ad event from calling into
    /// a disabled component.
    /// </summary>
    void OnEnable()
    {
        AdsShowManager.SendMessageForAds += OnMessageFromAdShowManager;
        StartCoroutine(LoadEnergyCurrentDataFromServer());
    }

    void OnDisable()
    {
        AdsShowManager.SendMessageForAds -= OnMessageFromAdShowManager;
    }

    /// <summary>
    /// A watched ad grants one energy through the server. Loaded and unavailable only set
    /// isVideoAvailable and ask the energy screen to refresh. Other message types are ignored.
    /// </summary>
    public void OnMessageFromAdShowManager(int msgType, object data)
    {
        switch (msgType)
        {
            case (int)PlayerAdStatus.Watched:
                AddEnergy(1);
                break;
            case (int)PlayerAdStatus.Loaded:
                isVideoAvailable = true;
                playerEnergyScreen.OnRewardEnergyAvailable();
                break;
            case (int)PlayerAdStatus.Unavailable:
                isVideoAvailable = false;
                playerEnergyScreen.OnRewardEnergyAvailable();
                break;
        }
    }

    /// <summary>
    /// Any negative energy_pack means no pack is active; zero or above counts as active, which
    /// switches Update and TimerCountDown to the pack timer.
    /// </summary>
    public void SetData(CurrentEnergyDataFromServer currentDataFromServer)
    {
        if (currentDataFromServer.energy_pack < 0)
        {
            isEnergyPackAvailable = false;
        }
        else
        {
            isEnergyPackAvailable = true;
        }

        energyPackRemainTime = currentDataFromServer.energy_pack_finish_after;
        energyCount = currentDataFromServer.energy;
        energyCountTimer = currentDataFromServer.energy_refill_after;
        energyRequiredToPlay = currentDataFromServer.energy_required_per_play;
        if (OnEnergyChange != null)
            OnEnergyChange();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only resuming (pauseStatus false) triggers a reload, since Update did not run and the
        // local timers did not advance while paused.
        if (!pauseStatus)
        {
            StartCoroutine(LoadEnergyCurrentDataFromServer());
        }
    }

    void Update()
    {
        if (isEnergyPackAvailable)
        {
            // While a pack is active the refill timer is left alone; once the pack time drops
            // below zero, a load is requested on each frame where none is in flight.
            energyPackRemainTime -= Time.deltaTime;
            if (energyPackRemainTime < 0)
            {
                if (!isDataLoading)
                    StartCoroutine(LoadEnergyCurrentDataFromServer());
            }
        }
        else
        {
            // Refill only counts down while energyCount is not 10; the clamp holds the timer at
            // zero, so the reload check keeps firing until a load starts.
            if (energyCount != 10)
            {
                energyCountTimer -= Time.deltaTime;
                energyCountTimer = Mathf.Clamp(energyCountTimer, 0, 100000);
                if (energyCountTimer <= 0)
                {
                    if (!isDataLoading)
                        StartCoroutine(LoadEnergyCurrentDataFromServer());
                }
            }
        }
    }
    /// <summary>
    /// Formats whole seconds of the active timer. With a pack, 3725 s gives 1 Hr with 125 s left,
    /// so "1 Hr 2 Min 5 Sec"; the refill timer at 125 s gives "2 Min 5 Sec", with no hour part.
    /// </summary>
    public string TimerCountDown
    {
        get
        {
            int timeToPass;
            if (isEnergyPackAvailable)
            {
                timeToPass = (int)energyPackRemainTime;
                timerCountDown = timeToPass / 3600 + " Hr ";
                timeToPass = timeToPass % 3600;
                timerCountDown = timerCountDown + timeToPass / 60 + " Min " + timeToPass % 60 + " Sec";
                return timerCountDown;
            }
            else
            {
                timeToPass = (int)energyCountTimer;
                timerCountDown = timeToPass / 60 + " Min " + timeToPass % 60 + " Sec";
                return timerCountDown;
            }
         
        }
    }
    public void AddEnergy(int energyAmount)
    {
        StartCoroutine(PostEnergyAddData(energyAmount));
    }

    IEnumerator PostEnergyAddData(int energyAmount)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        form.AddField("energy", UnityUtility.EncryptData(energyAmount));


        WWW www = new WWW("http://game.example/api/v1/player/energy/add", form);

        yield return www;

        // Network errors and replies with a non-empty error field leave the local state unchanged.
        if (www.error == null)
        {
            string returnData = UnityUtility.DecryptData(www.text);
            LocalEnergy dataFromServer = JsonConvert.DeserializeObject<LocalEnergy>(returnData);
            if (dataFromServer.error == string.Empty)
            {
                CurrentEnergyDataFromServer energyData = dataFromServer.data;
                SetData(energyData);
            }
        }
    }

    /// <summary>
    /// Spending exactly the remaining energy is allowed. Asking for more opens the energy popup,
    /// when one is assigned, and sends nothing. The sound plays before the server confirms.
    /// </summary>
    public void SubstructEnergy(int amount, EnergyAvilableCallback callbackEnum)
    {
        if (amount > energyCount)
        {
            if(popupManager != null)
                popupManager.EnablePopup(PopUpType.ENERGY);
            return;
        }
        if (gameAudioSource != null)
            gameAudioSource.PlayOneShot(energyReduceAudioClip);

        StartCoroutine(PostEnergyCurrentDataToServer(callbackEnum, amount));
    }

    IEnumerator PostEnergyCurrentDataToServer(EnergyAvilableCallback callbackEnum, int amount)
    {
        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        form.AddField("energy", UnityUtility.EncryptData(amount));

        WWW www = new WWW("http://game.example/api/v1/player/energy/spent", form);

        yield return www;

        if (www.error == null)
        {
            string returnData = UnityUtility.DecryptData(www.text);
            LocalEnergy dataFromServer = JsonConvert.DeserializeObject<LocalEnergy>(returnData);
            if (dataFromServer.error == string.Empty)
            {
                CurrentEnergyDataFromServer energyData = dataFromServer.data;
                SetData(energyData);
            }
            // OnEnergyAvilable fires for any reply without a network error, even when the server's
            // error field is set, so listeners cannot assume the spend was applied.
            if (OnEnergyAvilable != null)
                OnEnergyAvilable(callbackEnum);
        }
    }

    IEnumerator LoadEnergyCurrentDataFromServer()
    {
        // Set for the whole request and cleared even on failure, so Update can retry; OnEnable and
        // resume start loads without checking it.
        isDataLoading = true;

        WWWForm form = new WWWForm();
        form.AddField("email", UnityUtility.EncryptData(playerProfile.PlayerId));
        WWW www = new WWW("http://game.example/api/v1/player/energy/get", form);

        yield return www;

        if (www.error == null)
        {
            string returnData = UnityUtility.DecryptData(www.text);
            LocalEnergy dataFromServer = JsonConvert.DeserializeObject<LocalEnergy>(returnData);
            if (dataFromServer.error == string.Empty)
            {
                CurrentEnergyDataFromServer energyData = dataFromServer.data;
                SetData(energyData);
            }
        }

        isDataLoading = false;
    }
}
