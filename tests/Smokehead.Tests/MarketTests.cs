/*
 * Opens each market page from the profile scene and checks what the page lists and what buying,
 * spending or refilling changes in memory, on screen and on the server. `EnterMarket` registers a
 * player against the running server and switches straight to the named market screen. A purchase
 * is checked in up to three places: `DataManager`'s profile or player data, the UI text, and the
 * JSON the server has stored for the player's email. Store purchases go through `BillingService`,
 * and a test has to mark an item as paid before a purchase succeeds.
 */
using System;
using System.Linq;
using Billing;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The market's jobs: packs, purchases through billing, reward videos, energy, black market, bundles.</summary>
    public class MarketTests
    {
        /// <summary>
        /// `page` is the market tab to open, passed as the last argument of the `SetScreen`
        /// command. Examples are GOLD, ENERGY, BLACKMARKET and BUNDLES.
        /// </summary>
        static Game EnterMarket(string page)
        {
            var game = new Game(withServer: true);
            game.EnterProfile();
            game.Run("press ScreenManager SetScreen MARKET_SCREEN " + page, "wait 1");
            return game;
        }

        [Fact]
        public void Each_market_tab_lists_its_packs_from_the_data()
        {
            using (var game = EnterMarket("GOLD"))
            {
                Assert.Equal("+500 Gold", Game.TextOf("GoldMarketPack0.value"));
                // Pack 1 shows a price of 5.99 and a second, lower figure of 4.99 in its `newCost`
                // text. The test checks both against the pack data.
                Assert.Equal("BUY $ 0.99", Game.TextOf("GoldMarketPack0.price"));
                Assert.Equal("BUY $ 5.99", Game.TextOf("GoldMarketPack1.price"));
                Assert.Equal("BUY $ 4.99", Game.TextOf("GoldMarketPack1.newCost"));
                game.Run("toggle CashTab on");
                Assert.Equal("+100 Cash", Game.TextOf("CashMarketPack0.value"));
                game.Run("toggle EnergyTab on", "wait 1");
                // The energy items are collected by object name across the whole scene, in the
                // order the scene returns them, which must be 5 and then 10 energy.
                Assert.Equal(new[] { "5 Energy", "10 Energy" }, UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == "EnergyItem.info").Select(t => t.text));
            }
        }

        [Fact]
        public void A_pack_is_granted_only_when_the_store_says_it_was_paid()
        {
            using (var game = EnterMarket("GOLD"))
            {
                // Nothing is marked as paid yet, so this buy must leave gold at the starting 1000.
                game.Run("press MarketItemUI#0 OnBuyClick", "wait 1");
                Assert.Equal(1000, DataManager.instance.playerProfile.Gold);

                // Marks gold_small as paid. The next buy then adds its 500 gold, taking 1000 to
                // 1500, and the profile, the gold text and the server's stored profile must all
                // agree.
                BillingService.SetPaidForTest("gold_small");
                game.Run("press MarketItemUI#0 OnBuyClick", "wait 0.1");
                Assert.Equal(1500, DataManager.instance.playerProfile.Gold);
                Assert.Equal("1500", Game.TextOf("GoldText"));
                Assert.Equal("+500", Game.TextOf("InAppAnimation.purchaseValue"));
                Assert.Equal(1500, (int)JObject.Parse(game.Server.Find(PlayerPrefs.GetString("email_ID")).playerProfile)["Gold"]);
            }
        }

        [Fact]
        public void The_energy_screen_reports_that_no_reward_video_is_available()
        {
            using (var game = EnterMarket("ENERGY"))
            {
                Assert.Equal("No video available", Game.TextOf("RewardVideoText"));
                Assert.False(Game.Shown("RewardVideoButton"));
            }
        }

        [Fact]
        public void Energy_comes_from_the_server_is_spent_there_refills_on_its_timer_and_is_not_spent_when_short()
        {
            using (var game = EnterMarket("ENERGY"))
            {
                // The manager is found before anything is spent, so its `energyCount` can be read
                // after the refill wait.
                var energy = GameObject.FindObjectOfType<EnergyManager>();
                Assert.Equal("10", Game.TextOf("EnergyText"));
                // Spending 1 takes the server count from 10 to 9, and the on-screen text must
                // follow it.
                game.Run("press EnergyManager SubstructEnergy 1 QuickMatch", "wait 1");
                Assert.Equal(9, Game.ServerEnergy());
                Assert.Equal("9", Game.TextOf("EnergyText"));

                // 11 is more than the 9 left, so the energy popup opens and the server count stays
                // at 9.
                game.Run("press EnergyManager SubstructEnergy 11 QuickMatch", "wait 1");
                Assert.True(Game.Shown("ENERGYPopup"));
                Assert.Equal(9, Game.ServerEnergy());

                // After 601 seconds of game time, the refill timer has brought the count back up
                // to 10.
                game.Run("wait 601");
                Assert.Equal(10, energy.energyCount);
            }
        }

        [Fact]
        public void A_black_market_offer_bought_with_enough_money_is_granted_and_marked_and_otherwise_nothing_changes()
        {
            using (var game = EnterMarket("BLACKMARKET"))
            {
                var data = DataManager.instance.playerData;
                // Offer 0 is the sniper. After this press, gold stays at 1000 and the sniper is
                // not in the purchased list, so nothing was granted.
                game.Run("press BlackMarketItemUI#0 OnBuyButtonClick");
                Assert.Equal(1000, DataManager.instance.playerProfile.Gold);
                Assert.DoesNotContain(data.purchasedGunList, g => g.gunID == "G_SNIPER1");

                // Offer 1 is the SMG, paid in cash that ends at 36. The SMG is equipped in slot 0,
                // added to the purchased list, saved to the server and shown as purchased.
                game.Run("press BlackMarketItemUI#1 OnBuyButtonClick", "wait 1");
                Assert.Equal(36, DataManager.instance.playerProfile.Cash);
                Assert.Equal("G_SMG1", data.CurrentWeaponIDList[0]);
                Assert.Contains(data.purchasedGunList, g => g.gunID == "G_SMG1");
                Assert.Contains("G_SMG1", game.Server.Find(PlayerPrefs.GetString("email_ID")).playerData);
                Assert.Equal(36, (int)JObject.Parse(game.Server.Find(PlayerPrefs.GetString("email_ID")).playerProfile)["Cash"]);
                Assert.True(Game.Shown("Purchased"));
            }
        }

        [Fact]
        public void A_bundle_grants_all_its_items_is_recorded_and_a_bundle_above_the_rank_is_locked()
        {
            using (var game = EnterMarket("BUNDLES"))
            {
                var data = DataManager.instance.playerData;
                // A bundle above the player's rank shows as locked as soon as the page opens.
                Assert.True(Game.Shown("Locked"));
                // The starter bundle costs 1000 - 900 = 100 gold. It grants a scope and a texture,
                // and its ID is recorded only in the bundle list, not in the bullet list.
                game.Run("press BundleMarketUI#0 OnBuyButtonClick", "wait 1");
                Assert.Equal(900, DataManager.instance.playerProfile.Gold);
                Assert.Contains("SC_1", data.purchasedScopeIDList);
                Assert.Contains("TX_1", data.purchasedTextureIDList);
                Assert.Equal(new[] { "BUNDLE_STARTER" }, data.purchasedBundleIDList);
                Assert.DoesNotContain("BUNDLE_STARTER", data.purchasedBulletIDList);
                Assert.Contains("BUNDLE_STARTER", game.Server.Find(PlayerPrefs.GetString("email_ID")).playerData);
            }
        }
    }
}
