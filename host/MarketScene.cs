/*
 * Market builds the purchase object and its animation, and hands the purchase object to the energy
 * screen. It then builds or collects the five pages, hides them, and joins them to a PopupManager.
 * A tab toggle group drives those pages through a MarketManager, which Market returns. Gold and
 * cash pages get one row per pack of the data. The black-market and bundle pages get a scroll
 * view, a hidden loading image and a hidden not-found panel. MarketPrefabs registers the row
 * prefabs these pages and the energy screen instantiate.
 */
using System.Linq;
using Mirinia.Smokehead.UI.Market;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The market panel of the profile scene (gold, cash, energy, black market, bundles), its rows and the purchase object.</summary>
    public static partial class Scenes
    {
        /// <summary>
        /// This order is shared by the pages, the tabs and the MarketManager's buttons; index 2 is
        /// Energy in all three.
        /// </summary>
        static readonly string[] MarketPages = { "Gold", "Cash", "Energy", "BlackMarket", "Bundles" };

        static MarketManager Market(GameObject market, PlayerEnergyScreen energyScreen, EnergyManager energyManager)
        {
            var animationObject = Child(market, "InAppAnimation", false);
            animationObject.AddComponent<Animator>();
            var animation = Build<InAppAnimation>(animationObject, a => Set(a, "purchaseImageParent", (RectTransform)Child(animationObject, "PurchaseImageParent").transform));
            var inApp = Tagged(market, "InApp", "InApp");
            // PlayerEnergyScreen.OnBuyButtonClick sends its packs to this InAppPurchase, which
            // gets the same EnergyManager that was passed to Market.
            energyScreen.inAppPurchase = Engine.AddComponent<InAppPurchase>(inApp, p =>
            {
                p.inAppAnimation = animation;
                p.energyManager = energyManager;
            });

            var pages = new GameObject[MarketPages.Length];
            pages[0] = MarketList(market, "GoldMarket", RewardType.Gold);
            pages[1] = MarketList(market, "CashMarket", RewardType.Cash);
            // The energy page is the screen passed in, not one built here.
            pages[2] = energyScreen.gameObject;
            pages[3] = BlackMarket(market);
            pages[4] = BundleMarket(market);
            // Every page starts hidden until a tab activates one.
            foreach (var page in pages) page.SetActive(false);
            var popups = Engine.AddComponent<PopupManager>(market, p => Set(p, "gameObjects", pages));

            var tabs = Child(market, "MarketTabs");
            var group = tabs.AddComponent<ToggleGroup>();
            // This stays null until the MarketManager is added below. The tab listeners read the
            // variable when they run, not when they are added, so a tab change reaches the manager
            // only once it exists.
            MarketManager manager = null;
            var toggles = Enumerable.Range(0, MarketPages.Length).Select(i => Engine.AddComponent<CustomToogle>(Child(tabs, MarketPages[i] + "Tab"), t =>
            {
                // Select's i is a fresh parameter on each call, so unlike the for loops elsewhere
                // no copy is needed.
                t.buttonNo = i;
                t.group = group;
                t.onValueChanged.AddListener(on => manager.ActivatePopup(t));
            })).ToArray();
            // Set once all five tabs have joined the group, so every tab may be off at once.
            group.allowSwitchOff = true;
            manager = Engine.AddComponent<MarketManager>(market, m =>
            {
                m.goldButton = toggles[0];
                m.cashButton = toggles[1];
                m.energyButton = toggles[2];
                m.blackMarketButton = toggles[3];
                m.bundleButton = toggles[4];
                m.popUpManager = popups;
            });

            return manager;
        }

        /// <summary>A gold or cash page: a row for each pack of the data.</summary>
        static GameObject MarketList(GameObject parent, string name, RewardType currency)
        {
            var page = Child(parent, name);
            var packs = currency == RewardType.Gold ? Engine.Read<DataManager>().goldMarketItemDataList : Engine.Read<DataManager>().cashMarketItemDataList;
            var rows = Enumerable.Range(0, packs.itemList.Length).Select(i => Build<MarketItemUI>(Child(page, name + "Pack" + i))).ToArray();
            page.SetActive(false);
            Engine.AddComponent<MarketItemList>(page, l =>
            {
                Set(l, "rewardType", currency);
                l.marketItemUI = rows;
            });
            return page;
        }

        static GameObject BlackMarket(GameObject parent)
        {
            var page = Child(parent, "BlackMarket", false);
            var scrollView = Child(page, "BlackMarketScrollView");
            var container = Child(scrollView, "BlackMarketItems");
            var notFound = Child(page, "BlackMarketNotFound", false);
            Label(notFound, "BlackMarketNotFoundText", "No offers now");
            var blackMarket = Engine.AddComponent<BlackMarketScreen>(page, b =>
            {
                b.blackMarketItemPrefeb = Engine.Prefab("UIPrefabs/BlackMarketItem");
                b.blackMarketItemContaner = container.transform;
                b.scrollView = scrollView;
                b.itemNotFoundPopup = notFound;
                b.loadingImg = Child(page, "BlackMarketLoading", false);
            });
            // The DataManager lives in the first scene: this scene's slot for it is empty, and the screen finds it.
            Clear(blackMarket, "dataManager");
            return page;
        }

        static GameObject BundleMarket(GameObject parent)
        {
            var page = Child(parent, "BundleMarket", false);
            var scrollView = Child(page, "BundleScrollView");
            var container = Child(scrollView, "Bundles");
            var notFound = Child(page, "BundlesNotFound", false);
            Engine.AddComponent<BundleMarketScreen>(page, b =>
            {
                Set(b, "bundleItemPrefeb", Engine.Prefab("UIPrefabs/BundleItem"));
                Set(b, "bundleItemParent", container.transform);
                b.scrollView = scrollView;
                b.itemNotFoundPopup = notFound;
                b.loadingImg = Child(page, "BundlesLoading", false);
            });
            return page;
        }

        static void MarketPrefabs()
        {
            // The energy row's screen slot is cleared because PlayerEnergyScreen passes itself to
            // each row through SetData when it instantiates the rows at Start.
            Engine.RegisterPrefab("UIPrefabs/EnergyItem", row => Clear(Build<EnergyItemUI>(row), "playerEnergyScreen"));
            // Each black-market row and bundle row gets a hidden "Purchased" child, and bundle
            // rows also get a hidden "Locked" one.
            Engine.RegisterPrefab("UIPrefabs/BlackMarketItem", row => Build<BlackMarketItemUI>(row, b => b.purchased = Child(row, "Purchased", false)));
            Engine.RegisterPrefab("UIPrefabs/BundleItem", row => Build<BundleMarketUI>(row, b =>
            {
                b.purchased = Child(row, "Purchased", false);
                b.Locked = Child(row, "Locked", false);
            }));
        }
    }
}
