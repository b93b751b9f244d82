using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Standalone region picker; unlike MainScreen it does not save the choice.
/// </summary>
public class SelectRegionPopUp : MonoBehaviour
{

    public Text currentRegion;
    bool connectingToNewRegion = false;
    public List<CustomToogle> regionsToogle = new List<CustomToogle>();
    public GameObject selectRegionPopup;
    public GameObject selectRegionButton;

    string[] regions = new string[] { "EU", "US", "ASIA","JP","AU" };

    private void Start()
    {
        // Always starts in ASIA, whatever region was used before.
        NetworkManager.instance.SetUpPlayerRegion("ASIA");
        if (!NetworkManager.IsConnected)
        {
            NetworkManager.instance.Connect(true);
        }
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
            currentRegion.text = string.Empty + regions[toogle.buttonNo];
            NetworkManager.instance.SetUpPlayerRegion(regions[toogle.buttonNo]);
            ToogleAllRegions();
            ConnectToNewRegionAgain();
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
        connectingToNewRegion = true;
        PhotonNetwork.Disconnect();
    }

    /// <summary>
    /// Reconnects only when the disconnect was started by a region change.
    /// </summary>
    void OnDisconnectedFromPhoton()
    {
        if (connectingToNewRegion)
        {
            NetworkManager.instance.Connect(true);
            connectingToNewRegion = false;
        }
    }
}
