/*
 * OnPurchaseClicked hands the item id to the billing service with a callback that keeps the item,
 * so OnPurchaseResult knows what to credit; it then posts the profile to the server and plays the
 * animation.
 */
using Billing;
using Mirinia.Smokehead.UI.Market;
using UnityEngine;

/// <summary>
/// Buys a market pack through the app store's billing. Only a paid purchase grants its gold, cash
/// or energy; the purchase animation then shows what was added.
/// </summary>
public class InAppPurchase : MonoBehaviour
{
    public InAppAnimation inAppAnimation;
    public ObjectManager objectManager;
    public EnergyManager energyManager;

    public void OnPurchaseClicked(MarketItem item)
    {
        BillingService.Purchase(item.itemId, (productId, paid) => OnPurchaseResult(item, paid));
    }

    void OnPurchaseResult(MarketItem item, bool paid)
    {
        if (!paid)
        {
            Debug.Log("Purchase of " + item.itemId + " was not paid");
            return;
        }
        string imageId = item.imageId;
        switch (item.rewardType)
        {
            case RewardType.Gold:
                DataManager.instance.playerProfile.Gold += item.rewardValue;
                break;
            case RewardType.Cash:
                DataManager.instance.playerProfile.Cash += item.rewardValue;
                break;
            case RewardType.Energy:
                energyManager.AddEnergy(item.rewardValue);
                // Energy packs use a different market sprite: an imageId of "3" looks up "pack3".
                imageId = "pack" + item.imageId;
                break;
        }
        // A reward type outside these three cases adds nothing, yet is still posted and animated.
        DataManager.instance.serverDataManager.PostPlayerProfile();

        inAppAnimation.gameObject.SetActive(true);
        inAppAnimation.Set(objectManager.GetSprite(TypeOfList.MarketItem, imageId), "+" + item.rewardValue);
        inAppAnimation.PlayTweenAnimation();
        // The animation hides itself through DisableObject after AnimationTime seconds.
        inAppAnimation.Invoke("DisableObject", inAppAnimation.AnimationTime);
    }
}
