/*
 * MapScene builds the map scene when a map opens. It reads the room's game mode, registers the
 * catalogue's weapon and character prefabs, and then builds the spectator camera, the mode's spawn
 * zone, the mini map, an energy manager, the match canvas with its panels, and the GameManager.
 * The mode decides which spawn zone, player-list table and game-result table are built. Own and
 * Rows build panels whose Text and Image slots become named children. MatchPrefabs registers one
 * pooled prefab per pool type. WeaponPrefabs, Hand and PlayerPrefab build every weapon's hand and
 * full-body prefabs and every character's player. The canvas and GameManager stay inactive until
 * everything is wired.
 */
using System;
using System.Linq;
using Mirinia.Smokehead.GamePlayUI;
using Mirinia.Smokehead.ObjectPool;
using Mirinia.Smokehead.Player;
using Mirinia.Smokehead.Player.Animation;
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.Weapon;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>A map scene (the match) and the prefabs the match loads: players, hands, full-body weapons, pooled objects.</summary>
    public static partial class Scenes
    {
        /// <summary>A map scene: its spawn points for the room's game mode, the overview camera, the in-match panels and the match's managers.</summary>
        static void MapScene()
        {
            var room = PhotonNetwork.room;
            // The property is unboxed as a byte, so it must have been stored as one. With no room,
            // or no "GT" key, the mode falls back to DeathMatch.
            var mode = room != null && room.customProperties.ContainsKey("GT") ? (MPGameType)(byte)room.customProperties["GT"] : MPGameType.DeathMatch;
            // This runs first so the weapon and character prefabs exist, pointing at this
            // session's catalogue, before the match asks for any. It also writes grenade data into
            // pooled projectile prefabs, so MatchPrefabs must already have registered those.
            WeaponPrefabs();

            var spectator = Child(null, "Spectator");
            spectator.tag = "Spectator";
            var overview = Child(spectator, "SpectatorCamera");
            overview.AddComponent<Camera>();
            Engine.AddComponent<SpectratorHandler>(spectator, s => Set(s, "spectratorCamera", overview));
            SpawnPoints(mode);
            Engine.AddComponent<MiniMap>(Child(null, "MiniMapCamera"), m => { });

            // The energy a next round costs, from the server; the match has no energy screen or popups.
            var energy = Engine.AddComponent<EnergyManager>(Child(null, "EnergyManager"), e => { });
            Clear(energy, "popupManager", "playerEnergyScreen");

            // The canvas is built inactive and switched on last, after the GameManager, so no
            // panel's Awake or OnEnable runs on a half-wired object.
            var canvas = Child(null, "MatchCanvas", false);
            var loading = Child(canvas, "LoadingPanel");
            Engine.AddComponent<LoadingPanel>(loading, l =>
            {
                l.mapName = Label(loading, "MapName");
                l.mapDescription = Label(loading, "MapDescription");
                // Three mission lines, MissionText0 to MissionText2.
                l.missionText = Enumerable.Range(0, 3).Select(i => Label(loading, "MissionText" + i)).ToArray();
            });
            Own<SpawnPanel>(Child(canvas, "SpawnPanel", false), s => { });
            var selectTeam = Child(canvas, "SelectTeamPanel", false);
            // Team A gets id 0 and team B id 1. Each gets its own player-count and over-power
            // labels and a hidden over-powered marker, all named after the field.
            Own<SelectTeamPanel>(selectTeam, s => { TeamSlot(s, "teamA", 0, selectTeam); TeamSlot(s, "teamB", 1, selectTeam); });
            var input = Child(canvas, "InputPanel", false);
            // The crosshair has a single image child, and the InputPanel and ZoomHandler below
            // share this same CrossHair.
            var crossHair = Engine.AddComponent<CrossHair>(Child(input, "CrossHair"), c => Set(c, "crossHairImages", new[] { Child(c.gameObject, "CrossHairImage").AddComponent<Image>() }));
            Own<InputPanel>(input, p => Set(p, "crossHair", crossHair));
            Engine.AddComponent<ZoomHandler>(input, z =>
            {
                Set(z, "crossHair", crossHair);
                Set(z, "gunPointer", Child(input, "GunPointer", false));
                Set(z, "uiScope", Child(input, "UIScope", false).AddComponent<Image>());
            });
            Own<GamePlayUIManager>(input, g =>
            {
                // Three weapon slots and three hidden selection markers; index i of each belongs
                // to the same slot.
                g.weapons = Enumerable.Range(0, 3).Select(i => Child(input, "WeaponSlot" + i).AddComponent<Image>()).ToArray();
                g.weaponSelected = Enumerable.Range(0, 3).Select(i => Child(input, "WeaponSelected" + i, false)).ToArray();
            });
            Own<GameTimerPanel>(Child(canvas, "GameTimerPanel", false), t => { });
            Own<MiniMapPanel>(Child(canvas, "MiniMapPanel", false), m => { });
            var pause = Child(canvas, "PausePanel", false);
            // Death match uses one 8-row player table, while team modes use 4 rows per team; both
            // have 8 spectator rows. The death-match list is added without Own, so only its row
            // lists are set here.
            PlayerListBase list = mode == MPGameType.DeathMatch
                ? (PlayerListBase)Engine.AddComponent<DeathMatchPlayerList>(pause, l => { l.currentPlayers = Rows(pause, "Player", 8); l.currentSpectrators = Rows(pause, "Spectator", 8); })
                : Own<TeamMatchPlayerList>(pause, l => { l.goodTeamPlayers = Rows(pause, "Good", 4); l.badTeamPlayers = Rows(pause, "Bad", 4); l.currentSpectrators = Rows(pause, "Spectator", 8); });
            Engine.AddComponent<PausePanel>(pause, p => p.playerListBase = list);
            var settings = Child(canvas, "SettingsPanel", false);
            Own<SettingsPanel>(settings, s => Sliders(settings, s));
            var respawn = Child(canvas, "RespawnPanel", false);
            // Both times are 3, set by field name. The RespawnPanel keeps the KilledScreen built
            // inside it.
            var killed = Own<KilledScreen>(Child(respawn, "KilledScreen"), k => Set(k, "killerScreenDisableTime", 3f));
            Own<RespawnPanel>(respawn, r => { Set(r, "startRespawnTimer", 3f); Set(r, "killedScreen", killed); });
            GameOver(canvas, mode);
            var restart = Child(canvas, "RestartPanel", false);
            Own<RestartPanel>(restart, r => r.energyManager = energy);
            GameInfo(canvas);
            Engine.AddComponent<PanelManager>(canvas, p => Set(p, "selectTeamPanel", selectTeam));

            // The local player is set at spawn, not in the scene.
            var manager = Child(null, "GameManager", false);
            var view = manager.AddComponent<PhotonView>();
            // This is a fixed view ID for the GameManager's view. Photon matches a scene view
            // across clients by its ID, so every client building this scene gives it the same
            // number.
            view.viewID = 1;
            var server = Engine.AddComponent<MultiplayerServer>(manager, m => m.photonView = view);
            Clear(Engine.AddComponent<GameManager>(manager, g => { g.GameType = mode; g.multiPlayerServer = server; }), "playerController");
            // Activated before the canvas so that the GameManager and MultiplayerServer wake
            // before any panel.
            manager.SetActive(true);
            canvas.SetActive(true);
        }

        /// <summary>A panel's script with its own labels and images: each Text or Image slot not set gets a child named after it.</summary>
        static T Own<T>(GameObject go, Action<T> set) where T : Component
        {
            // Only fields typed exactly Text or Image count, not subclasses, and only while still
            // null. For example, an unset Text field named timerText gets a new child "timerText"
            // with a Text on it. The filling runs before set, so set can still replace any of
            // these.
            return Engine.AddComponent<T>(go, c =>
            {
                foreach (var f in Engine.SerializedFields(typeof(T)))
                    if ((f.FieldType == typeof(Text) || f.FieldType == typeof(Image)) && f.GetValue(c) == null)
                        f.SetValue(c, Child(go, f.Name).AddComponent(f.FieldType));
                set(c);
            });
        }

        /// <summary>A table's rows (hidden until a player fills one): name, score, kills, deaths, ratio, kill sign and rank.</summary>
        static System.Collections.Generic.List<PlayerItemBar> Rows(GameObject table, string name, int count)
        {
            // Builds count hidden rows named name plus "Row" plus the index; e.g. Rows(pause,
            // "Good", 4) gives GoodRow0 to GoodRow3. Each is a PlayerItemBar whose own labels come
            // from Own.
            return Enumerable.Range(0, count).Select(i => Own<PlayerItemBar>(Child(table, name + "Row" + i, false), r => { })).ToList();
        }

        static void TeamSlot(SelectTeamPanel panel, string field, int id, GameObject parent)
        {
            // Read, change, write back. If the team field's type is a value type, GetValue returns
            // a boxed copy, and only SetValue puts the changes back into the panel.
            var slot = Slot(typeof(SelectTeamPanel), field);
            var team = slot.GetValue(panel);
            Set(team, "id", id);
            Set(team, "noOfPlayersText", Label(parent, field + "Players"));
            Set(team, "overPowerText", Label(parent, field + "OverPower"));
            Set(team, "overPowerParentObj", Child(parent, field + "OverPowered", false));
            slot.SetValue(panel, team);
        }

        /// <summary>The object tagged "SpawnPoint" with the zone of the mode, and its points: a ring for everyone, or one side per team.</summary>
        static void SpawnPoints(MPGameType mode)
        {
            var zone = Child(null, "SpawnPoints");
            zone.tag = "SpawnPoint";
            // Four points per side along a diagonal, with point i at (x + 2i, 0, 3i). For example,
            // x = -20 gives x -20, -18, -16, -14 with z 0, 3, 6, 9, and x = 20 runs from 20 to 26.
            Func<string, float, SpawnPoint[]> side = (name, x) => Enumerable.Range(0, 4).Select(i =>
            {
                var point = Child(zone, name + i);
                point.transform.position = new Vector3(x + i * 2, 0, i * 3);
                return point.AddComponent<SpawnPoint>();
            }).ToArray();
            switch (mode)
            {
                case MPGameType.DeathMatch:
                    // Death match gets one shared set of four points, from x -4 to 2.
                    Engine.AddComponent<GameZoneDeathMatch>(zone, z => z.playerSpawnPoints = side("PlayerSpawn", -4));
                    break;
                case MPGameType.TeamEliminationMatch:
                    Engine.AddComponent<GameTeamEliminationMatch>(zone, z => { z.goodPlayerSpawnPoints = side("GoodSpawn", -20); z.badPlayerSpawnPoints = side("BadSpawn", 20); });
                    break;
                // Any mode other than the two above gets the flag zone: both team sides plus two
                // flags, at x -24 and 24.
                default:
                    Engine.AddComponent<GameZoneIntelMatch>(zone, z =>
                    {
                        z.goodPlayerSpawnPoints = side("GoodSpawn", -20);
                        z.badPlayerSpawnPoints = side("BadSpawn", 20);
                        z.goodFlag = Child(zone, "GoodFlag").transform;
                        z.goodFlag.position = new Vector3(-24, 0, 0);
                        z.badFlag = Child(zone, "BadFlag").transform;
                        z.badFlag.position = new Vector3(24, 0, 0);
                    });
                    break;
            }
        }

        /// <summary>
        /// Both result views start hidden. Death match lists 8 result rows; team modes list 4 good
        /// rows as protectors, 4 bad rows as predators and 8 spectator rows.
        /// </summary>
        static void GameOver(GameObject canvas, MPGameType mode)
        {
            var over = Child(canvas, "GameOverPanel", false);
            var yours = Child(over, "YourResult", false);
            Own<PlayerGameResultUI>(yours, p => { });
            var game = Child(over, "GameResult", false);
            if (mode == MPGameType.DeathMatch) Own<GameResultDeathMatch>(game, g => g.playerItemList = Rows(game, "Result", 8));
            else Own<GameResultTeamMatch>(game, g =>
            {
                g.protectorPlayerItemList = Rows(game, "GoodResult", 4);
                g.predatorsPlayerItemList = Rows(game, "BadResult", 4);
                g.spectratorsPlayerItemList = Rows(game, "SpectatorResult", 8);
            });
            Engine.AddComponent<GameOverPanel>(over, g =>
            {
                g.yourResult = yours;
                g.gameResult = game;
                // A single round-restart timer label, and three anchors (left, right and center)
                // that are children of the panel.
                g.timerText = new[] { Label(over, "RoundRestartTimer") };
                g.leftPosition = (RectTransform)Child(over, "Left").transform;
                g.rightPosition = (RectTransform)Child(over, "Right").transform;
                g.centerPosition = (RectTransform)Child(over, "Center").transform;
            });
        }

        static void GameInfo(GameObject canvas)
        {
            var info = Child(canvas, "GameInfoPanel");
            var banner = Child(info, "GameModeBanner", false);
            var group = banner.AddComponent<CanvasGroup>();
            // The banner's CanvasGroup, a wait time of 1 and an alpha speed of 2 are set by field
            // name.
            Engine.AddComponent<GameModeSprite>(banner, s => { Set(s, "gameModeCanvasGroup", group); Set(s, "waitTime", 1f); Set(s, "alphaSpeed", 2f); });
            var messages = Child(info, "GameMessages");
            // Three hidden message slots, each with its own MessageText label.
            Engine.AddComponent<GameMessage>(messages, m => m.listOfInfoObject = Enumerable.Range(0, 3).Select(i =>
            {
                var slot = Child(messages, "Message" + i, false);
                Label(slot, "MessageText" + i);
                return slot;
            }).ToArray());
            var scoreInfo = Child(info, "ScoreInfo");
            Engine.AddComponent<ScoreInfo>(scoreInfo, s => { Set(s, "scoreBase", (RectTransform)scoreInfo.transform); Set(s, "score", Label(scoreInfo, "ScoreText")); Set(s, "showTime", 2f); });
            Engine.AddComponent<GameInfoPanel>(info, p =>
            {
                Set(p, "gameMode", banner);
                // The blood object is a hidden child carrying GamePlayInfo, and the panel's
                // bloodSprite slot receives that child's GameObject.
                Engine.AddComponent<GamePlayInfo>(Child(info, "bloodSprite", false), b => Set(p, "bloodSprite", b.gameObject));
                // Each name is both the hidden child's name and the GameInfoPanel field it is set
                // into, so the list must match the panel's field names. Each child's DisableObject
                // has a disable time of 2 and an empty photonView slot.
                foreach (var popup in new[] { "score", "kill", "doubleKill", "tripleKill", "quadKill", "rageKill", "longShot", "headShot", "mission", "achivement" })
                {
                    var go = Child(info, popup, false);
                    Clear(Engine.AddComponent<DisableObject>(go, d => Set(d, "disableTime", 2f)), "photonView");
                    Set(p, popup, go);
                }
            });
        }

        // ---- the match's prefabs -----------------------------------------------------------------------------
        static void MatchPrefabs()
        {
            // The pool asset's lists are rebuilt from the PoolType enum itself. A type goes into
            // every list whose keyword its name contains, so a name with two keywords lands in two
            // lists and a name with none lands in no list.
            var pools = (ObjectPoolScriptable)Engine.Asset(typeof(ObjectPoolScriptable));
            Func<PoolType[], Pool[]> pool = types => types.Select(t => new Pool
            {
                poolType = t,
                prefab = Engine.RegisterPrefab("Pool/" + t, go =>
                {
                    // Projectile types get a sound source and a GrenadeProjectile whose explosion
                    // pool is the type with "Projectile" swapped for "Explosion"; Enum.Parse
                    // throws when no such Explosion value exists. Every other type gets a
                    // recycling DisableObject with a time of 2.
                    if (t.ToString().EndsWith("Projectile"))
                    {
                        go.AddComponent<AudioSource>();
                        Engine.AddComponent<GrenadeProjectile>(go, p => Set(p, "explosionPoolType", Enum.Parse<PoolType>(t.ToString().Replace("Projectile", "Explosion"))));
                    }
                    else Clear(Engine.AddComponent<DisableObject>(go, d => { Set(d, "isRecycle", true); Set(d, "disableTime", 2f); }), "photonView");
                }),
            }).ToArray();
            var all = (PoolType[])Enum.GetValues(typeof(PoolType));
            Func<string, PoolType[]> kind = part => all.Where(t => t.ToString().Contains(part)).ToArray();
            pools.BulletShellPool = pool(kind("BulletShell"));
            pools.GrenadeProjectilePool = pool(kind("Projectile"));
            pools.GrenadeExplosionPool = pool(kind("Explosion"));
            pools.BulletHolePool = pool(kind("BulletHole"));
            pools.HitEffectPool = pool(kind("Effect"));
            // An empty prefab; each full-body gun uses it as its bulletRay.
            pools.DummyObject = Engine.RegisterPrefab("Pool/Dummy", go => { });
        }

        /// <summary>The catalogue's weapons in first person (the hands) and in third person (put away until held), and the characters: built when a map opens,
        /// so each weapon points at the catalogue's own data, as the prefabs point at the data assets.</summary>
        static void WeaponPrefabs()
        {
            var data = DataManager.instance;
            // Without a DataManager instance, no weapon or character prefab is registered.
            if (data == null) return;
            foreach (var gun in data.gunList)
            {
                // The gun's hand gets seven transform slots, each one a child named after its
                // slot.
                Hand(gun, hand => Engine.AddComponent<Gun>(hand, g =>
                {
                    Set(g, "gunScriptableData", gun);
                    foreach (var slot in new[] { "bulletShellTransform", "bulletSpawn", "scopeSpawn", "zoomInTransform", "zoomOutTransform", "tacticalDeviceSpawn", "silencerSpawn" })
                        Set(g, slot, Child(hand, slot).transform);
                }));
                // The full-body gun starts inactive with four spawn children, and relies on the
                // "Pool/Dummy" prefab from MatchPrefabs for its bullet ray.
                Engine.RegisterPrefab(gun.FullBodyPath(), go => Engine.AddComponent<FullBodyGun>(go, f =>
                {
                    go.SetActive(false);
                    foreach (var slot in new[] { "scopeSpawn", "silencerSpawn", "tacticalDeviceSpawn", "bulletSpawn" }) Set(f, slot, Child(go, slot).transform);
                    f.bulletRay = Engine.Prefab("Pool/Dummy");
                }));
            }
            foreach (var knife in data.knifeList)
            {
                Hand(knife, hand => Engine.AddComponent<Knife>(hand, k => Set(k, "knifeScriptableData", knife)));
                Engine.RegisterPrefab(knife.FullBodyPath(), go => { go.SetActive(false); go.AddComponent<FullBodyKnife>(); });
            }
            foreach (var grenade in data.grenadeList)
            {
                Hand(grenade, hand => Engine.AddComponent<Grenade>(hand, g => Set(g, "grenadeScriptableData", grenade)));
                // Writes the grenade's data into the pooled projectile prefab for its pool type,
                // which MatchPrefabs registers.
                Set(Engine.Prefab("Pool/" + grenade.PoolType).GetComponent<GrenadeProjectile>(), "grenadeScriptableData", grenade);
                Engine.RegisterPrefab(grenade.FullBodyPath(), go => { go.SetActive(false); go.AddComponent<FullBodyGrenade>(); });
            }
            // Casting to Accessories lets the three lists join into one sequence. Each accessory
            // gets a hand prefab with a hidden RenderTextureZoom child and an empty full-body
            // prefab.
            foreach (var accessory in data.scopeList.Cast<Accessories>().Concat(data.silencerList).Concat(data.tacDeviceList))
            {
                Engine.RegisterPrefab(accessory.HandPrefabPath(), go => Child(go, "RenderTextureZoom", false));
                Engine.RegisterPrefab(accessory.FullBodyPath(), go => { });
            }
            // Every character's prefab path is built by PlayerPrefab, so all characters share one
            // player layout.
            foreach (var character in data.characterList) Engine.RegisterPrefab(character.GetCharacterPrefabPath(), PlayerPrefab);
        }

        /// <summary>
        /// Builds a hand prefab in a set order: first the sound and hand animation, then the weapon
        /// script from addWeapon, then the raycast layer, then the HUD and PlayerHand.
        /// GetComponent&lt;WeaponBase&gt; must find the script addWeapon added, so each caller has
        /// to add one.
        /// </summary>
        static void Hand(BaseWeaponScriptableData weapon, Action<GameObject> addWeapon)
        {
            Engine.RegisterPrefab(weapon.HandPrefabPath(), hand =>
            {
                hand.AddComponent<AudioSource>();
                hand.AddComponent<PlayerHandAnimation>();
                addWeapon(hand);
                // A LayerMask made from -1 has every bit set, so the mask includes every layer.
                Set(hand.GetComponent<WeaponBase>(), "raycastLayer", (LayerMask)(-1));
                hand.AddComponent<WeaponHUD>();
                hand.AddComponent<PlayerHand>();
            });
        }

        /// <summary>A character's player: the networked root with the player's scripts, the first-person rig (MainRoot: camera and hands) and the full body.</summary>
        static void PlayerPrefab(GameObject player)
        {
            player.AddComponent<PhotonView>();
            player.AddComponent<AudioSource>();
            player.AddComponent<CharacterController>().enabled = false;
            foreach (var t in new[] { typeof(PlayerInput), typeof(PlayerMovement), typeof(PlayerSound), typeof(PlayerEffects), typeof(PlayerIconManager), typeof(PlayerFlag) })
                player.AddComponent(t);

            // The first-person rig starts hidden. Its camera parent sits 1.6 above the root and
            // holds both the player camera and the hands.
            var mainRoot = Child(player, "MainRoot", false);
            var cameraParent = Child(mainRoot, "CameraParent");
            cameraParent.tag = "CameraParent";
            cameraParent.transform.localPosition = new Vector3(0, 1.6f, 0);
            var camera = Child(cameraParent, "PlayerCamera");
            camera.tag = "MainCamera";
            var handCamera = camera.AddComponent<Camera>();
            var hands = Child(cameraParent, "Hands");
            var playerCamera = Engine.AddComponent<PlayerCamera>(mainRoot, c => Set(c, "playerCamera", handCamera));
            var hud = mainRoot.AddComponent<PlayerHUD>();
            var shake = mainRoot.AddComponent<CameraShake>();
            Engine.AddComponent<PlayerMouseLook>(mainRoot, m => Set(m, "cameraParent", cameraParent.transform));

            var body = Child(player, "FullBody");
            body.AddComponent<AudioSource>();
            body.AddComponent<PlayerFullbodyAnimation>();
            var character = body.AddComponent<StoreCharacter>();
            var fullBody = Engine.AddComponent<PlayerFullbody>(body, f =>
            {
                foreach (var slot in new[] { "gunParent", "grenadeParent", "knifeParent" }) Set(f, slot, Child(body, slot).transform);
                Set(f, "storeCharacter", character);
            });
            // Hit zones are spheres of radius 0.15 for the head and 0.25 for the rest. The head
            // sits at height 1.7, the torso at 1.2, the hand at 1 and 0.4 to the side, and the leg
            // at 0.5. Each child is tagged with its part name.
            foreach (var part in new[] { ("Head", 1.7f), ("Torso", 1.2f), ("Hand", 1f), ("Leg", 0.5f) })
            {
                var bodyPart = Child(body, part.Item1);
                bodyPart.tag = part.Item1;
                bodyPart.transform.localPosition = new Vector3(part.Item1 == "Hand" ? 0.4f : 0, part.Item2, 0);
                bodyPart.AddComponent<SphereCollider>().radius = part.Item1 == "Head" ? 0.15f : 0.25f;
            }

            player.AddComponent<PlayerRPC>();
            // The controller is wired last, once the hands, HUD, full body, camera and shake
            // exist; its flag hold point is a child of the full body.
            Engine.AddComponent<PlayerController>(player, c =>
            {
                Set(c, "handsParent", hands.transform);
                Set(c, "playerHUD", hud);
                Set(c, "fullBody", fullBody);
                Set(c, "playerCamera", playerCamera);
                Set(c, "cameraShake", shake);
                c.flagHoldPosition = Child(body, "FlagHoldPosition").transform;
            });
            // The controller's m_CurrentHand slot is cleared, so the prefab starts holding no
            // hand.
            Clear(player.GetComponent<PlayerController>(), "m_CurrentHand");
        }
    }
}
