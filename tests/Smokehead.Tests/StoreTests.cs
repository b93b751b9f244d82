/*
 * Exercises the store reached from the main menu's weapon slot, through Game commands, and checks
 * the UI texts, DataManager's player data and the server's stored record. EnterStore builds a
 * server-backed game, enters the profile, optionally raises the rank and opens one store section;
 * it hands back the game, which the caller disposes with using. ServerData parses the current
 * player's playerData JSON from the server, found by the "email_ID" PlayerPrefs value. The tests
 * cover navigation, the catalogue each tab lists, buying, equipping and the money checks, gun
 * attachments with their stat changes, characters and outfits, and the rank-up unlock screen.
 */
using System.Linq;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The store's jobs, from the main menu's weapon slot.</summary>
    public class StoreTests
    {
        /// <summary>
        /// Rank 1 needs no setup; any other rank is written both on the server and in the local
        /// profile, so neither side disagrees before the store opens.
        /// </summary>
        static Game EnterStore(string section, int rank = 1)
        {
            var game = new Game(withServer: true);
            game.EnterProfile();
            if (rank != 1)
            {
                game.Run("server CurrentRank " + rank);
                DataManager.instance.playerProfile.CurrentRank = rank;
            }
            game.Run("press MainScreen OnWeaponContainerClicked", "press MainStoreScreen " + section, "wait 1");
            return game;
        }

        /// <summary>
        /// Like ServerSettings in the settings tests, but returns the whole playerData object.
        /// </summary>
        static JObject ServerData(Game game) { return JObject.Parse(game.Server.Find(PlayerPrefs.GetString("email_ID")).playerData); }

        [Fact]
        public void The_store_opens_from_the_weapon_slot_its_sections_open_and_back_returns()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                game.Run("press MainScreen OnWeaponContainerClicked");
                Assert.True(Game.Shown("MainStoreScreen"));
                Assert.False(Game.Shown("MainScreen"));
                // Each entry is "button method:screen name", split on the colon; every section
                // must open and Back must return to MainStoreScreen.
                foreach (var section in new[] { "OnWeaponsBtnClick:WeaponScreen", "OnCharacterBtnClick:CharacterScreen", "OnOutfitBtnClick:CharacterCustomizationScreen" })
                {
                    game.Run("press MainStoreScreen " + section.Split(':')[0], "wait 1");
                    Assert.True(Game.Shown(section.Split(':')[1]));
                    game.Run("press TopMenu OnBackButtonClick");
                    Assert.True(Game.Shown("MainStoreScreen"));
                }
                // A second Back from the store itself returns to MainScreen.
                game.Run("press TopMenu OnBackButtonClick");
                Assert.True(Game.Shown("MainScreen"));
            }
        }

        [Fact]
        public void Each_tab_lists_the_catalogues_items_of_its_kind_and_the_popup_shows_the_selected_one()
        {
            using (var game = EnterStore("OnWeaponsBtnClick"))
            {
                // Collects the texts of every gun and grenade name label by object name, so the
                // asserts see exactly what the current tab lists.
                string[] Names() => Object.FindObjectsOfType<UnityEngine.UI.Text>().Where(t => t.name == "GunItem.nameText" || t.name == "GrenadeItem.nameText").Select(t => t.text).ToArray();
                // The tab shown on entry lists only the Glock; each tab switch replaces the list.
                Assert.Equal(new[] { "Glock" }, Names());
                game.Run("toggle RifleTab on");
                Assert.Equal(new[] { "AK-47" }, Names());
                game.Run("toggle SniperTab on");
                Assert.Equal(new[] { "AWM" }, Names());
                Assert.Equal("AWM", Game.TextOf("GunDetails.nameText"));
                Assert.Equal("Unlock at lev 1", Game.TextOf("GunDetails.unlockText"));
                Assert.Equal("AWM, a sniper gun", Game.TextOf("GunDetails.detailText"));
                Assert.Equal("1500", Game.TextOf("GunDetails.costText"));
                Assert.Equal("92", Game.TextOf("GunDetails.damage.baseValueText"));
                Assert.Equal("BUY", Game.TextOf("GunDetails.buyBtnText"));
                game.Run("toggle GrenadeTab on");
                // The grenade tab lists two grenades, and the selected one is already equipped, so
                // its button reads INUSE.
                Assert.Equal(new[] { "Digi Grenade", "Smoke Grenade" }, Names());
                Assert.Equal("INUSE", Game.TextOf("GrenadeDetails.buyBtnText"));
            }
        }

        [Fact]
        public void Buying_a_gun_pays_equips_and_saves_it_and_too_little_money_or_a_locked_item_changes_nothing()
        {
            using (var game = EnterStore("OnWeaponsBtnClick"))
            {
                var profile = DataManager.instance.playerProfile;
                // Buying the SMG leaves Cash at 20, puts its id first in CurrentWeaponIDList, and
                // saves it both to the "PlayerData" pref and to the server.
                game.Run("toggle SMGTab on", "press WeaponScreen OnBuyBtnClick", "wait 1");
                Assert.Equal(20, profile.Cash);
                Assert.Equal("INUSE", Game.TextOf("GunDetails.buyBtnText"));
                Assert.Equal("G_SMG1", DataManager.instance.playerData.CurrentWeaponIDList[0]);
                Assert.Contains("G_SMG1", PlayerPrefs.GetString("PlayerData"));
                Assert.Equal("G_SMG1", (string)ServerData(game)["CurrentWeaponIDList"][0]);

                // The sniper costs 1500 gold against the 1000 held, so the GOLD popup appears and
                // neither gold nor ownership changes.
                game.Run("toggle SniperTab on", "press WeaponScreen OnBuyBtnClick");
                Assert.Equal(1000, profile.Gold);
                Assert.True(Game.Shown("GOLDPopup"));
                Assert.False(DataManager.instance.GetGun("G_SNIPER1").IsPurchased);

                // Grenade item #1 is locked at this rank, so its button reads LOCKED and pressing
                // buy does not purchase it.
                game.Run("toggle GrenadeTab on", "press GrenadeScrollableItem#1 OnClick", "press WeaponScreen OnBuyBtnClick");
                Assert.Equal("LOCKED", Game.TextOf("GrenadeDetails.buyBtnText"));
                Assert.False(DataManager.instance.GetGrenade("GR_SMOKE1").IsPurchased);

                // The rifle is already owned, so its button reads EQUIPE and pressing it equips
                // without paying: gold stays at 1000.
                game.Run("toggle RifleTab on");
                Assert.Equal("EQUIPE", Game.TextOf("GunDetails.buyBtnText"));
                game.Run("press WeaponScreen OnBuyBtnClick");
                Assert.Equal("INUSE", Game.TextOf("GunDetails.buyBtnText"));
                Assert.Equal("G_RIFLE1", DataManager.instance.playerData.CurrentWeaponIDList[0]);
                Assert.Equal(1000, profile.Gold);
            }
        }

        [Fact]
        public void Buying_an_attachment_changes_the_guns_stats_and_is_saved_and_removing_it_undoes_that()
        {
            using (var game = EnterStore("OnWeaponsBtnClick"))
            {
                var rifle = DataManager.instance.GetGun("G_RIFLE1");
                game.Run("toggle RifleTab on", "press WeaponScreen OnUpgradeBtnClick", "wait 1");
                // Selecting the first accessory and unlocking it buys the silencer: gold goes from
                // 1000 to 940, and the rifle's stats change to damage 30, accuracy 65 and range
                // 70.
                game.Run("press GunAccessoriesScrollableItem#0 OnClick", "press WeaponeCoustomizationScreen OnUnlockBtnClick", "wait 1");

                Assert.Equal(940, DataManager.instance.playerProfile.Gold);
                Assert.Equal("SL_1", rifle.CurrentSilencerID);
                Assert.True(Game.Shown("SilencerSuppressor"));
                Assert.Equal(30, rifle.Damage);
                Assert.Equal(65, rifle.Accuracy);
                Assert.Equal(70, rifle.Range);
                Assert.Contains("SL_1", DataManager.instance.playerData.purchasedSilencerIDList);
                // The rifle is the first entry of the server's purchasedGunList.
                Assert.Equal("SL_1", (string)ServerData(game)["purchasedGunList"][0]["currentSilencerID"]);

                // Removing the silencer clears its id, hides the model, restores damage 32 and
                // clears the id on the server too.
                game.Run("press WeaponeCoustomizationScreen OnRemoveBtnClick", "wait 1");
                Assert.Equal("", rifle.CurrentSilencerID);
                Assert.False(Game.Shown("SilencerSuppressor"));
                Assert.Equal(32, rifle.Damage);
                Assert.Equal("", (string)ServerData(game)["purchasedGunList"][0]["currentSilencerID"]);

                // A gun the catalogue sells no silencer for opens with none selected, not the rifle's left in the list.
                DataManager.instance.GetGun("G_PISTOL1").TypeOfSilencerAvilable = new string[0];
                // With an empty silencer list, the pistol's customization screen must open with no
                // item selected.
                game.Run("press TopMenu OnBackButtonClick", "toggle PistolTab on", "press WeaponScreen OnUpgradeBtnClick", "wait 1");
                Assert.True(Game.Shown("WeaponCustomizationScreen"));
                Assert.Null(Mirinia.Smokehead.UI.Screen.Store.WeaponeCoustomizationScreen.currentSelectedItem);
                Assert.False(Game.Shown("SilencerSuppressor"));
            }
        }

        [Fact]
        public void Characters_and_outfits_are_bought_and_equipped_under_the_same_rules_without_listing_an_id_twice()
        {
            // Rank 2 makes character #1 buyable; buying it leaves gold at 800 and equips its mask
            // MK_2 with it.
            using (var game = EnterStore("OnCharacterBtnClick", rank: 2))
            {
                var data = DataManager.instance.playerData;
                game.Run("press CharacterScrollableItem#1 OnClick", "press CharacterScreen OnBuyBtnClick", "wait 1");
                Assert.Equal(800, DataManager.instance.playerProfile.Gold);
                Assert.Equal("CH_2", data.CurrentCharacterID);
                Assert.Equal("MK_2", data.CurrentMaskID);

                // Pressing buy on characters that are already owned only re-equips them: gold
                // stays at 800 and each id appears once in each list.
                game.Run("press CharacterScrollableItem#0 OnClick", "press CharacterScreen OnBuyBtnClick",
                    "press CharacterScrollableItem#1 OnClick", "press CharacterScreen OnBuyBtnClick", "wait 1");
                Assert.Equal(800, DataManager.instance.playerProfile.Gold);
                Assert.Equal(new[] { "CH_1", "CH_2" }, data.purchasedCharacterIDList);
                Assert.Equal(new[] { "MK_1", "MK_2" }, data.purchasedMaskIDList);

                // Buying outfit item #0 equips JK_1, and the jacket list still holds each id once.
                game.Run("press TopMenu OnBackButtonClick", "press MainStoreScreen OnOutfitBtnClick", "wait 1",
                    "press CharacterCustomizationScrollableItem#0 OnClick", "press CharacterCoistomizationScreen OnBuyBtnClick", "wait 1");
                Assert.Equal("JK_1", data.CurrentJacketID);
                Assert.Equal(new[] { "JK_1", "JK_2" }, data.purchasedJacketIDList);
            }
        }

        [Fact]
        public void After_a_rank_up_the_unlocked_items_are_shown_and_show_me_opens_the_store()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                // The rank is raised only locally, so claiming the starter reward shows the
                // level-up screen, which cycles through the newly unlocked items two seconds
                // apart.
                DataManager.instance.playerProfile.CurrentRank = 2;
                game.Run("press MainScreen OnStarterClaim", "wait 4");
                Assert.Equal("Predator", Game.TextOf("LevelUp.itemName"));
                game.Run("wait 2");
                Assert.Equal("Smoke Grenade", Game.TextOf("LevelUp.itemName"));

                // "Show me" opens the store, and PreviousRank catches up to the current rank of 2.
                game.Run("press UnLockScreen OnShowMeClicked", "wait 1");
                Assert.True(Game.Shown("MainStoreScreen"));
                Assert.Equal(2, DataManager.instance.playerProfile.PreviousRank);
            }
        }
    }
}
