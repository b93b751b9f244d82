/*
 * Checks the data layer rules on the DataManager that a fresh Game sets up: merging a server gun
 * catalogue, the unlock list between two ranks, achievement progress and the profile statistics
 * screen.
 */
using System.Linq;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Stats;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>The rules the data layer's jobs rest on, run on the Registration scene's DataManager and its assets.</summary>
    public class DataModelTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own Game; field
        /// initializers run in order, so data is read only after that Game is built.
        /// </summary>
        readonly Game game = new Game();
        readonly DataManager data = DataManager.instance;

        [Fact]
        public void A_catalogue_from_the_server_updates_the_local_items_with_its_ItemIDs_and_adds_none()
        {
            // The local sniper is marked purchased first, so the merge can be seen resetting
            // IsPurchased to false.
            var sniper = data.GetGun("G_SNIPER1");
            sniper.IsPurchased = true;
            var incoming = ScriptableObject.CreateInstance<GunScriptableData>();
            incoming.ItemID = "G_SNIPER1";
            incoming.Cost = 999;
            incoming.BaseDamage = 95;
            var unknown = ScriptableObject.CreateInstance<GunScriptableData>();
            unknown.ItemID = "G_NEW";

            // Only the incoming item with a known ItemID is applied, onto the same object: its
            // Cost 999 and BaseDamage 95 show as Cost and Damage, G_NEW is dropped, and the list
            // keeps its 4 guns.
            data.SetGunScriptableData(new[] { incoming, unknown });

            Assert.Same(sniper, data.GetGun("G_SNIPER1"));
            Assert.Equal(999, sniper.Cost);
            Assert.Equal(95, sniper.Damage);
            Assert.False(sniper.IsPurchased);
            Assert.Null(data.GetGun("G_NEW"));
            Assert.Equal(4, data.gunList.Length);
        }

        [Fact]
        public void The_unlock_list_holds_the_items_above_the_previous_rank_up_to_the_current_one()
        {
            // Ranks 1 to 2 unlock five items; with PreviousRank 3 above CurrentRank 2 the range is
            // empty, and so is the list.
            data.playerProfile.PreviousRank = 1;
            data.playerProfile.CurrentRank = 2;
            var ids = data.ListOfUnlockItemInBetween().Select(i => i.ItemID).OrderBy(i => i);
            Assert.Equal(new[] { "CH_2", "GR_SMOKE1", "JK_2", "MK_2", "TD_1" }, ids);

            data.playerProfile.PreviousRank = 3;
            Assert.Empty(data.ListOfUnlockItemInBetween());
        }

        [Fact]
        public void An_achievement_reads_its_stat_and_is_completed_at_its_target()
        {
            var headShots = data.achivementList.achivementList.First(a => a.ID == "ACH_AK_HEAD");
            // ACH_AK_HEAD reads the rifle's headShot count: 19 leaves it incomplete and 20
            // completes it, so its target is 20.
            data.playerData.GetGunServerData("G_RIFLE1").headShot = 19;
            Assert.Equal(19, headShots.SetCurrentValue());
            Assert.False(headShots.IsCompleted);
            data.playerData.GetGunServerData("G_RIFLE1").headShot = 20;
            Assert.Equal(20, headShots.SetCurrentValue());
            Assert.True(headShots.IsCompleted);

            var kills = data.achivementList.achivementList.First(a => a.ID == "ACH_KILLS");
            // ACH_KILLS reads TotalKills, and 100 completes it.
            data.playerProfile.TotalKills = 100;
            Assert.Equal(100, kills.SetCurrentValue());
            Assert.True(kills.IsCompleted);
        }

        [Fact]
        public void The_statistics_screen_shows_the_profiles_derived_numbers()
        {
            var profile = data.playerProfile;
            profile.TotalKills = 7;
            profile.TotalDeath = 2;
            profile.TotalScore = 350;
            profile.TotalDeathMatchPlayed = 3;
            profile.TotalTeamMatchPlayed = 2;
            profile.TotalTimeDeathMatchPlayed = 3000;
            profile.TotalTimeTeamMatchPlayed = 725;
            // The profile scene is loaded at once and the profile screen opened; Settle runs
            // before the labels are read.
            Engine.LoadSceneNow("PlayerProfile");
            Mirinia.Smokehead.UI.ScreenManager.instance.SetScreen(ScreenPanel.PROFILE_SCREEN, MarketType.NON);
            game.Shell.Settle();

            string Row(int n) => GameObject.Find("Label" + n).GetComponent<UnityEngine.UI.Text>().text + "=" + GameObject.Find("Value" + n).GetComponent<UnityEngine.UI.Text>().text;
            // From the values above: experience is TotalScore 350; 7 kills over 2 deaths is 3.50;
            // 3000 + 725 = 3725 s, which is 1 h 2 min 5 s, shown as 01:02:05; and 3 + 2 = 5
            // matches played.
            Assert.Equal("Total Experiance=350", Row(3));
            Assert.Equal("Kill Death Ratio=3.50", Row(12));
            Assert.Equal("Total GamePlay Time=01:02:05", Row(14));
            Assert.Equal("Total Match Played=5", Row(16));
        }
    }
}
