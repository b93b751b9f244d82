using System.Linq;
using System.Reflection;
using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Weapon;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

namespace Smokehead.Tests
{
    /// <summary>A death match round with another player, Ann, played through the Photon stand-in's side: firing, reloading, zooming,
    /// switching, the grenade, being hit and killed, killing, and players coming and going.</summary>
    public class CombatTests
    {
        /// <summary>
        /// The commands run in order: quick match, ready, tap to play, Ann joins, then our respawn
        /// click and Ann's spawn, so every test starts alive with Ann in the round. Callers own the
        /// returned Game and dispose it.
        /// </summary>
        static Game EnterRound()
        {
            var game = new Game(withServer: true);
            game.EnterProfile();
            game.Run("toggle QuickMatchButton on", "press QuickMatchPopUp JoinQuickStartGame", "wait 2",
                "press LoadingPanel OnReadyButtonClick", "press SpawnPanel OnTapToPlay", "photon join Ann none", "wait 4",
                "press RespawnPanel OnRespawnClick", "wait 0.2", "photon spawn Ann");
            return game;
        }

        /// <summary>
        /// A property, not a cached field, so it gives whatever controller the GameManager holds at
        /// that moment, including after a death and respawn.
        /// </summary>
        static PlayerController Ours { get { return GameManager.instance.playerController; } }

        /// <summary>
        /// The name of the clip last played as a one-shot on the weapon's AudioSource; tests use it
        /// to tell fireClip from dryFireClip.
        /// </summary>
        static string LastSound(Component weapon) { return weapon.GetComponent<AudioSource>().lastOneShot.name; }

        /// <summary>Fires at the other player (5 m ahead) until one of our hits reaches its client; that hit's damage.</summary>
        static float Hit(Game game, string name)
        {
            // Matches any delivered OnHit whose receiver has the given name; parameters[3] of such
            // a delivery is the damage, as the knife test also reads it.
            bool Reached() => PhotonNetwork.Cloud.Delivered.Any(d => d.receiver.name == name && d.methodName == "OnHit");
            // At most 20 press and release cycles, 0.2 s apart; if no hit arrives, the Last call
            // below finds no match and throws, which fails the test.
            for (int shot = 0; shot < 20 && !Reached(); shot++) game.Run("press PlayerInput Fire", "press PlayerInput StopFire", "wait 0.2");
            return (float)PhotonNetwork.Cloud.Delivered.Last(d => d.receiver.name == name && d.methodName == "OnHit").parameters[3];
        }

        [Fact]
        public void A_shot_spends_the_magazine_with_flash_and_sound_reload_refills_it_an_emptied_one_reloads_itself_and_an_empty_gun_dry_fires()
        {
            using (var game = EnterRound())
            {
                // The round starts at 30 in the magazine and 90 in reserve, so a single shot shows
                // 29\n90.
                game.Run("press PlayerInput Fire", "wait 0.3", "press PlayerInput StopFire");
                var gun = (Gun)Ours.m_CurrentHand.Weapon;
                Assert.Equal("29\n90", Game.TextOf("ammoText"));
                Assert.True(Game.Shown("muzzleFlash"));
                Assert.Equal("fireClip", LastSound(gun));

                // Reload takes only the one spent round from the reserve: 29 + 1 = 30 in the
                // magazine and 90 − 1 = 89 left.
                game.Run("press PlayerInput Reload", "wait 0.1");
                Assert.Equal("30\n89", Game.TextOf("ammoText"));

                // The last round fired, the next pull reloads by itself and the gun fires on.
                typeof(Gun).GetField("currentAmmo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gun, 1);
                // With one round left, the pull fires it, the empty magazine reloads 30 from the
                // 89, leaving 59, and one more shot makes 29\n59.
                game.Run("press PlayerInput Fire", "wait 1.5", "press PlayerInput StopFire");
                Assert.Equal("29\n59", Game.TextOf("ammoText"));

                // With magazine and reserve both at zero, reload has nothing to take, so the gun
                // plays its dry-fire clip and the HUD shows 0\n0.
                foreach (var field in new[] { "currentAmmo", "ammoLeft" })
                    typeof(Gun).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(gun, 0);
                game.Run("press PlayerInput Reload", "wait 0.1");
                Assert.Equal("dryFireClip", LastSound(gun));
                Assert.Equal("0\n0", Game.TextOf("ammoText"));
            }
        }

        [Fact]
        public void Zoom_toggles_and_each_switch_changes_the_hand_the_HUD_and_the_stored_hand_index_and_the_knife_swings()
        {
            using (var game = EnterRound())
            {
                // Fetched before zooming so the same Image can be checked as disabled while zoomed
                // and enabled again afterwards.
                var crossHair = GameObject.Find("CrossHairImage").GetComponent<UnityEngine.UI.Image>();
                game.Run("press PlayerInput Zoom", "wait 1");
                Assert.True(Ours.m_CurrentHand.Weapon.isZooming);
                Assert.False(crossHair.enabled);
                Assert.True(Game.Shown("GunPointer"));
                // Firing while zoomed still spends a round, giving 29\n90; the second Zoom press
                // turns zoom off.
                game.Run("press PlayerInput Fire", "press PlayerInput StopFire");
                Assert.Equal("29\n90", Game.TextOf("ammoText"));
                game.Run("press PlayerInput Zoom");
                Assert.False(Ours.m_CurrentHand.Weapon.isZooming);
                Assert.True(crossHair.enabled);
                Assert.False(Game.Shown("GunPointer"));

                // Each switch is checked three ways: the current hand's object name, that the
                // object is shown, and the hand index stored on the Photon player.
                void Switch(string input, string hand, int index)
                {
                    game.Run("press PlayerInput " + input, "wait 0.1");
                    Assert.Equal(hand, Ours.m_CurrentHand.name);
                    Assert.True(Game.Shown(hand));
                    Assert.Equal(index, PhotonNetwork.player.GetCurrentHandIndex());
                }
                // The indices follow the hand order AK47 0, Glock 1, Kukri 2; the Glock shows its
                // own 12\n36 counts.
                Switch("SecondaryWeapon", "Glock(Clone)", 1);
                Assert.Equal("12\n36", Game.TextOf("ammoText"));
                Switch("Knife", "Kukri(Clone)", 2);
                game.Run("press PlayerInput Fire", "wait 0.2", "press PlayerInput StopFire");
                Assert.Equal("fireClip", LastSound(Ours.m_CurrentHand.Weapon));
                // NextWeapon from the knife at 2 wraps round to 0, and PreviousWeapon from 0 wraps
                // back to 2.
                Switch("NextWeapon", "AK47(Clone)", 0);
                Switch("PreviousWeapon", "Kukri(Clone)", 2);
                Switch("PrimaryWeapon", "AK47(Clone)", 0);
                // Back on the AK, the HUD shows the 29\n90 left by the zoomed shot, so switching
                // keeps each gun's counts.
                Assert.Equal("29\n90", Game.TextOf("ammoText"));
            }
        }

        [Fact]
        public void A_gun_with_a_scope_bought_in_the_store_spawns_and_zooming_shows_the_scope()
        {
            using (var game = new Game(withServer: true))
            {
                game.EnterProfile();
                // The store steps unlock the first scope accessory for the rifle and go home, then
                // a quick match is joined without Ann and Zoom is pressed right after spawning.
                game.Run("press MainScreen OnWeaponContainerClicked", "press MainStoreScreen OnWeaponsBtnClick", "toggle RifleTab on", "press WeaponScreen OnUpgradeBtnClick", "wait 1",
                    "toggle ScopeTab on", "press GunAccessoriesScrollableItem#0 OnClick", "press WeaponeCoustomizationScreen OnUnlockBtnClick", "wait 1", "press ScreenManager GoOnHomeScreen", "wait 1",
                    "toggle QuickMatchButton on", "press QuickMatchPopUp JoinQuickStartGame", "wait 2", "press LoadingPanel OnReadyButtonClick", "press SpawnPanel OnTapToPlay", "press PlayerInput Zoom", "wait 1");
                // The purchase is stored as the rifle's CurrentScopeID, and no crash report may
                // have been filed along the way.
                Assert.Equal("SC_1", DataManager.instance.GetGun("G_RIFLE1").CurrentScopeID);
                Assert.Empty(UnityEngine.CrashLog.CrashReporting.reports);
                Assert.True(Game.Shown("UIScope"));
                Assert.False(GameObject.Find("CrossHairImage").GetComponent<UnityEngine.UI.Image>().enabled);
            }
        }

        [Fact]
        public void The_joystick_walks_the_look_turns_the_aim_away_and_the_knife_strikes_a_player_within_reach()
        {
            using (var game = EnterRound())
            {
                // A first hit proves the aim is on Ann; the Delivered count taken right after it
                // is the baseline.
                Hit(game, "Ann");
                var hits = PhotonNetwork.Cloud.Delivered.Count;
                // After look 60 0 turns the view away, three bursts must deliver nothing, so the
                // count stays at the baseline.
                game.Run("look 60 0");
                for (int shot = 0; shot < 3; shot++) game.Run("press PlayerInput Fire", "wait 0.5", "press PlayerInput StopFire");
                Assert.Equal(hits, PhotonNetwork.Cloud.Delivered.Count);

                // Turning back, taking the knife and dragging the joystick forward walks us to
                // within the knife's reach before the swing.
                game.Run("look -60 0", "press PlayerInput Knife", "wait 0.5", "drag joyStick 0 100 0.8", "press PlayerInput Fire", "wait 0.2", "press PlayerInput StopFire");
                var knife = PhotonNetwork.Cloud.Delivered.Last();
                // parameters[2] carries the weapon ID and parameters[3] the damage; the knife's
                // hit deals 50.
                Assert.Equal(("Ann", "OnHit", "K_KNIFE1", 50f), (knife.receiver.name, knife.methodName, (string)knife.parameters[2], (float)knife.parameters[3]));
                // Ann's death after our knife hit is credited to the profile as a knife kill.
                game.Run("photon die Ann", "wait 0.5");
                Assert.Equal(1, DataManager.instance.playerProfile.KnifeKill);
            }
        }

        [Fact]
        public void A_hit_beyond_the_guns_short_range_loses_damage_with_distance_from_its_full_damage()
        {
            using (var game = EnterRound())
            {
                // Backed off to about 30 m: past the AK's 20 m short range, nearer it than its 80 m range.
                game.Run("drag joyStick 0 -100 5");
                var gun = DataManager.instance.GetGun("G_RIFLE1");
                // The bounds accept damage at least 1 point below the gun's Damage but no lower
                // than the midpoint of Damage and MinDamage, so a hit at full Damage fails the
                // test.
                Assert.InRange(Hit(game, "Ann"), (gun.Damage + gun.MinDamage) / 2f, gun.Damage - 1f);
            }
        }

        [Fact]
        public void Crouching_lowers_the_view_and_shows_on_the_HUD_and_the_body_until_the_player_stands()
        {
            using (var game = EnterRound())
            {
                // MainRoot's local height drops below zero while crouched and goes back to exactly
                // 0 on standing.
                var view = GameObject.Find("MainRoot").transform;
                // The true argument includes inactive children, so the body and its Animator are
                // found even when hidden.
                var body = Ours.GetComponentInChildren<Mirinia.Smokehead.Player.Animation.PlayerFullbodyAnimation>(true);
                game.Run("press PlayerInput Crouch");
                Assert.True(view.localPosition.y < 0);
                // The crouch button's sprite is crouchUp while crouched and crouchDown once
                // standing again.
                Assert.Equal("crouchUp", GameObject.Find("crouch").GetComponent<UnityEngine.UI.Image>().sprite.name);
                Assert.True(body.GetComponentInChildren<Animator>(true).GetBool("Crouch"));
                game.Run("press PlayerInput StandUp");
                Assert.Equal(0, view.localPosition.y);
                Assert.Equal("crouchDown", GameObject.Find("crouch").GetComponent<UnityEngine.UI.Image>().sprite.name);
            }
        }

        [Fact]
        public void A_grenade_lowers_the_count_flies_from_the_pool_and_explodes_hitting_each_player_in_range_and_the_hand_returns_to_the_gun()
        {
            using (var game = EnterRound())
            {
                // After one throw the grenade count reads 1, and the hand is already back on the
                // AK.
                game.Run("press PlayerInput Grenade", "wait 0.2", "press PlayerInput ThrowGrenade");
                Assert.Equal("1", Game.TextOf("grenadeCount"));
                var projectile = Object.FindObjectOfType<GrenadeProjectile>();
                Assert.Equal("DigiGrenadeProjectile(Clone)", projectile.name);
                Assert.Equal("AK47(Clone)", Ours.m_CurrentHand.name);
                // Three seconds later the projectile object still exists but is inactive, and its
                // explosion object is shown.
                game.Run("wait 3");
                Assert.False(projectile.gameObject.activeSelf);
                Assert.True(Game.Shown("DigiGrenadeExplosion(Clone)"));

                // It fell at Ann, 5 m ahead: within its 8 m it hits her and us (less our grenade resistance).
                var hit = PhotonNetwork.Cloud.Delivered.Last(d => d.methodName == "OnHit").parameters;
                Assert.Equal("Ann", PhotonNetwork.Cloud.Delivered.Last(d => d.methodName == "OnHit").receiver.name);
                // Ann's hit names DigiGrenade and carries its full 80 damage.
                Assert.Equal(("DigiGrenade", 80f), ((string)hit[2], (float)hit[3]));
                // Our share is 80 cut by our grenade resistance and rounded, and it comes off the
                // 130 of Health plus ArmorHealth: at 25 % resistance, 80 × 0.75 = 60 is taken and
                // 70 remains.
                var taken = Mathf.RoundToInt(80f * (1f - Ours.GrenadeDamageResistancePercentage / 100f));
                Assert.Equal(130 - taken, Ours.Health + Ours.ArmorHealth);
                game.Run("photon die Ann", "wait 0.5");
                Assert.Equal(1, DataManager.instance.playerProfile.GrenadeKill);
            }
        }

        [Fact]
        public void Hits_take_armour_then_health_a_killing_hit_shows_the_killer_and_counts_the_death_and_respawn_restores_the_player()
        {
            using (var game = EnterRound())
            {
                // A 50 torso hit from Ann empties the armour and the rest comes off health, so
                // armour reads 0 and health falls below 100.
                game.Run("photon hit Ann Torso 50");
                Assert.Equal("0", Game.TextOf("armorText"));
                Assert.True(int.Parse(Game.TextOf("healthText")) < 100);
                Assert.True(Game.Shown("bloodSprite"));
                // The blood overlay is gone after 1.1 s.
                game.Run("wait 1.1");
                Assert.False(Game.Shown("bloodSprite"));

                // The knife is in hand at death, so index 0 after respawn shows that the hand is
                // reset.
                game.Run("press PlayerInput Knife", "wait 0.1", "photon hit Ann Head 200", "wait 0.5");
                Assert.True(Game.Shown("RespawnPanel"));
                Assert.Equal("Ann", Game.TextOf("killerName"));
                Assert.Equal(1, DataManager.instance.playerProfile.TotalDeath);
                Assert.False(Ours.IsAlive);

                // After the 3 s wait and the respawn click, health is 100, the AK's magazine is a
                // full 30\n90, the first hand is current, and the position is one of the death
                // match spawn points.
                game.Run("wait 3", "press RespawnPanel OnRespawnClick", "wait 0.2");
                Assert.True(Ours.IsAlive);
                Assert.Equal("100", Game.TextOf("healthText"));
                Assert.Equal("30\n90", Game.TextOf("ammoText"));
                Assert.Equal(0, PhotonNetwork.player.GetCurrentHandIndex());
                Assert.Contains(Ours.Position, GameObject.Find("SpawnPoints").GetComponent<GameZoneDeathMatch>().playerSpawnPoints.Select(p => p.transform.position));
            }
        }

        [Fact]
        public void A_kill_scores_counts_a_head_shot_raises_the_rank_at_its_threshold_posts_profile_and_missions_and_a_second_is_a_double_kill()
        {
            using (var game = EnterRound())
            {
                var profile = DataManager.instance.playerProfile;
                // Run returns the printed output; a death before any hit of ours reached Ann gives
                // this message, and the later kill count of 1 shows it was not counted.
                Assert.Contains("no hit of yours has reached Ann", game.Run("photon die Ann"));
                // A kill scores 30 % of the hit's damage, truncated to an int: a 40-damage hit
                // scores 12.
                var score = (int)(Hit(game, "Ann") * 0.3f);
                // Set so that the kill lands the total on 101: with a score of 12, 89 + 12 = 101,
                // crossing 100 and raising CurrentRank to 2.
                profile.TotalScore = 100 - score + 1;
                game.Run("photon die Ann", "wait 1");
                Assert.Equal("+" + score, Game.TextOf("ScoreText"));
                Assert.True(Game.Shown("headShot"));

                // Our Photon player's local info is the JSON of a PlayerInfo, which now holds the
                // kill and its score.
                var info = JsonConvert.DeserializeObject<PlayerInfo>(PhotonNetwork.player.GetLocalInfo());
                Assert.Equal(1, info.kills);
                Assert.Equal(score, info.score);
                Assert.Equal(1, GameManager.instance.currentGame.totalHeadshot);
                Assert.Equal(101, profile.TotalScore);
                Assert.Equal(2, profile.CurrentRank);

                // The server keeps the profile and missions as JSON strings under the account's
                // email from PlayerPrefs; mission 0 advances by the one kill and mission 2 by the
                // score.
                var email = PlayerPrefs.GetString("email_ID");
                Assert.Equal(1, (int)JObject.Parse(game.Server.Find(email).playerProfile)["TotalKills"]);
                var missions = JArray.Parse(game.Server.Find(email).missions);
                Assert.Equal(1, (int)missions[0]["CurrentCompleted"]);
                Assert.Equal(score, (int)missions[2]["CurrentCompleted"]);

                // Ann's body stands where the next player comes: she leaves first.
                game.Run("photon leave Ann", "photon join Cy none", "photon spawn Cy");
                Hit(game, "Cy");
                // Cy's death is our second kill in a row, which counts and shows a double kill.
                game.Run("photon die Cy", "wait 0.5");
                Assert.Equal(1, GameManager.instance.currentGame.doubleKill);
                Assert.True(Game.Shown("doubleKill"));
            }
        }

        [Fact]
        public void A_mission_completed_by_a_kill_is_marked_and_pops_up()
        {
            using (var game = EnterRound())
            {
                var scoreMission = DataManager.instance.playerMissionData.playerMissions[2];
                // Set high so that the score of a single kill carries this mission to completion,
                // which marks it and shows the mission pop-up.
                scoreMission.CurrentCompleted = 999;
                Hit(game, "Ann");
                game.Run("photon die Ann", "wait 0.5");
                Assert.True(scoreMission.Completed);
                Assert.True(Game.Shown("mission"));
            }
        }

        [Fact]
        public void Players_coming_and_going_show_in_the_feed_the_scoreboard_and_the_counts()
        {
            using (var game = EnterRound())
            {
                // Searches every Text for the line, including the closing color and bold tags that
                // wrap the player's name in the feed.
                bool Feed(string line) => Object.FindObjectsOfType<UnityEngine.UI.Text>().Any(t => t.text.Contains(line));
                game.Run("photon join Cy none", "wait 0.2");
                Assert.True(Feed("Cy</color> </b> has joined game"));
                // The teamBadScore label shows the number of players: 3 once Cy joins, 2 after Ann
                // leaves.
                Assert.Equal("3", Game.TextOf("teamBadScore"));
                game.Run("press GameTimerPanel OnPausePressed");
                // Rows may come in any order, so the names are sorted with Bob first (false sorts
                // before true) and the rest alphabetically, giving Bob, Ann, Cy.
                Assert.Equal(new[] { "Bob", "Ann", "Cy" }, Enumerable.Range(0, 3).Select(i => GameObject.Find("PlayerRow" + i).transform.Find("name").GetComponent<UnityEngine.UI.Text>().text).OrderBy(n => n != "Bob").ThenBy(n => n));

                game.Run("press PausePanel OnResumePressed", "photon leave Ann", "wait 0.2");
                Assert.True(Feed("Ann</color> </b> has left game"));
                Assert.Equal("2", Game.TextOf("teamBadScore"));
                // Ann's controller is gone and Cy was never spawned, so no PlayerController that
                // we don't own remains.
                Assert.DoesNotContain(Object.FindObjectsOfType<PlayerController>(), c => !c.IsOwner);
                Assert.Empty(UnityEngine.CrashLog.CrashReporting.reports);
                game.Run("press GameTimerPanel OnPausePressed");
                // With two players left, the scoreboard builds only two rows, so PlayerRow2 is not
                // found.
                Assert.Null(GameObject.Find("PlayerRow2"));
            }
        }
    }
}
