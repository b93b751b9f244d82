using Mirinia.Smokehead.UI.Market;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The market's energy page: a row per energy pack of the data, buying a pack through the store,
/// and the reward-video button shown only when a video can be watched.
/// </summary>
public class PlayerEnergyScreen : MonoBehaviour
{
    public EnergyItemUI energyItemPrefab;
    public Transform energyItemContainer;
    public InAppPurchase inAppPurchase;
    public EnergyManager energyManager;
    public GameObject rewardVideoButton;
    public Text rewardVideoText;

    void Start()
    {
        foreach (MarketItem item in DataManager.instance.energyMarketItemDataList.energyList)
        {
            EnergyItemUI row = Instantiate(energyItemPrefab, energyItemContainer);
            row.SetData(item, this);
        }
        OnRewardEnergyAvailable();
    }

    public void OnBuyButtonClick(MarketItem item)
    {
        inAppPurchase.OnPurchaseClicked(item);
    }

    public void OnRewardEnergyAvailable()
    {
        rewardVideoButton.SetActive(energyManager.isVideoAvailable);
        rewardVideoText.text = energyManager.isVideoAvailable ? "Watch a video for 1 energy" : "No video available";
    }
}
