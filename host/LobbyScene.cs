/*
 * Lobby builds the four lobby popups under the "Lobby" child of home: quick match, create room,
 * game list and private room. Each popup is wired to its own labels and to the shared top menu.
 * Each popup is also paired with one button in a shared toggle group, and a HideOnTouch on the
 * popup points back at that button. LobbyPrefabs registers the room row that the game list
 * instantiates. LoadingScene builds a camera, one popup per message under a CurrencyPopupManager,
 * and the map-loading label.
 */
using System.Collections.Generic;
using System.Linq;
using Mirinia.Smokehead.UI;
using Mirinia.Smokehead.UI.Screen;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>The lobby popups of the profile scene, the loading scene and the map scenes.</summary>
    public static partial class Scenes
    {
        /// <summary>The maps: each map's scene is named after the map (room property "MI").</summary>
        public static readonly string[] Maps = { "Terminal", "Nuke", "Inferno", "AirBase" };

        /// <summary>
        /// Three modes in a fixed order. The quick-match and create-room popups take this same
        /// array, and the create-room map panels and selectors are built in this order, so the i-th
        /// entry of mapTypes belongs to the i-th mode.
        /// </summary>
        static readonly GameModeTypes[] GameModes =
        {
            new GameModeTypes { name = "Death Match", gameModeType = MPGameType.DeathMatch },
            new GameModeTypes { name = "Team Elimination", gameModeType = MPGameType.TeamEliminationMatch },
            new GameModeTypes { name = "Capture The Flag", gameModeType = MPGameType.TeamFlag },
        };

        static void Lobby(GameObject home, TopMenu topMenu, CurrencyPopupManager popups)
        {
            var lobby = Child(home, "Lobby");
            Engine.AddComponent<ActionManager>(lobby, a => { a.popupManager = popups; a.topMenu = topMenu; });

            var quick = Child(lobby, "QuickMatchPopUp", false);
            Engine.AddComponent<QuickMatchPopUp>(quick, q =>
            {
                q.gameModes = GameModes;
                q.gameMaps = Maps.Select(m => new GameMapTypes { name = m }).ToArray();
                q.gameModeText = Label(quick, "QuickMatchModeText");
                q.mapText = Label(quick, "QuickMatchMapText");
                q.energyReqiredText = Label(quick, "QuickMatchEnergyText");
                q.topMenu = topMenu;
            });

            var create = Child(lobby, "CreateRoomPopUp", false);
            var selectors = new List<MapsInfoSelector>();
            foreach (var mode in GameModes)
            {
                // There is one panel per mode, named after the enum value, e.g. "DeathMatchMaps".
                // It holds one MapInfo per map, such as "DeathMatchTerminal", and mapIndex takes
                // the map name itself rather than a number.
                var panel = Child(create, mode.gameModeType + "Maps");
                var infos = Maps.Select(m => Engine.AddComponent<MapInfo>(Child(panel, mode.gameModeType + m), i =>
                {
                    i.mapName = m;
                    i.mapIndex = m;
                    i.gameMode = mode.gameModeType;
                })).ToArray();
                var group = panel.AddComponent<ToggleGroup>();
                // The selector receives the four MapInfo objects in Maps order, the same order
                // that toggle numbers 0 to 3 follow below.
                var selector = Engine.AddComponent<MapsInfoSelector>(panel, s => Set(s, "mapInfo", infos));
                for (int i = 0; i < Maps.Length; i++)
                {
                    // A copy is taken on each pass so that a callback running after the loop still
                    // sees this pass's number rather than the single shared i.
                    int buttonNo = i;
                    Engine.AddComponent<CustomToogle>(Child(panel, mode.gameModeType + Maps[i] + "Toggle"), t =>
                    {
                        t.buttonNo = buttonNo;
                        t.group = group;
                        // The listener ignores the new value, so the selector is told both when
                        // this toggle turns on and when it turns off.
                        t.onValueChanged.AddListener(on => selector.Activate(t));
                    });
                }
                selectors.Add(selector);
            }
            var roomName = Engine.AddComponent<InputField>(Child(create, "RoomNameInput"), f => f.textComponent = Label(f.gameObject, "RoomNameInputText"));
            Engine.AddComponent<CreateRoomPopUp>(create, c =>
            {
                c.gameModes = GameModes;
                c.maxPlayers = new[] { 2, 4, 6, 8, 10 };
                c.roomType = new[] { new RoomTypes { name = "Public", value = false }, new RoomTypes { name = "Private", value = true } };
                c.gameModeText = Label(create, "CreateRoomModeText");
                c.maxPlayersText = Label(create, "CreateRoomMaxPlayersText");
                c.roomTypeText = Label(create, "CreateRoomTypeText");
                c.roomNameInputField = roomName;
                c.mapTypes = selectors;
                c.energyReqiredText = Label(create, "CreateRoomEnergyText");
                c.topMenu = topMenu;
                Set(c, "popupManager", popups);
                // The listener is added inside the callback so it can reach this CreateRoomPopUp.
                // It fires whenever the player finishes editing the room name, whatever the text
                // is.
                roomName.onEndEdit.AddListener(text => c.OnRoomNameInputFinished());
            });

            var list = Child(lobby, "GameListPopUp", false);
            var rows = Child(list, "RoomItems");
            Engine.AddComponent<GameListPopUp>(list, g =>
            {
                g.roomItem = Engine.Prefab("UIPrefabs/RoomItem");
                g.roomItemParent = rows.transform;
                g.energyReqiredText = Label(list, "GameListEnergyText");
                g.topMenu = topMenu;
                g.connectButton = Child(list, "ConnectButton", false);
                g.groupForItems = rows.AddComponent<ToggleGroup>();
            });

            var privateRoom = Child(lobby, "PrivateRoomScreen", false);
            var privateName = Engine.AddComponent<InputField>(Child(privateRoom, "PrivateRoomNameInput"), f => f.textComponent = Label(f.gameObject, "PrivateRoomNameInputText"));
            Engine.AddComponent<PrivateRoomScreen>(privateRoom, p =>
            {
                p.privateRoomName = privateName;
                p.topMenu = topMenu;
                p.energyReqiredText = Label(privateRoom, "PrivateRoomEnergyText");
            });

            // The menu's lobby buttons: each toggle shows its popup (PopupManager).
            var lobbyPopups = new[] { quick, create, list, privateRoom };
            // The popups keep this order on purpose: the popup at index i here pairs with
            // names[i], buttonNo i and the HideOnTouch set in the loop below.
            var popupManager = Engine.AddComponent<PopupManager>(lobby, p => Set(p, "gameObjects", lobbyPopups));
            var buttons = Child(lobby, "LobbyButtons");
            var buttonGroup = buttons.AddComponent<ToggleGroup>();
            // Switch-off lets every lobby button be off at once, so the lobby can also show no
            // popup.
            buttonGroup.allowSwitchOff = true;
            var names = new[] { "QuickMatchButton", "CreateRoomButton", "GameListButton", "PrivateRoomButton" };
            for (int i = 0; i < names.Length; i++)
            {
                int buttonNo = i;
                var toggle = Engine.AddComponent<CustomToogle>(Child(buttons, names[i]), t =>
                {
                    t.buttonNo = buttonNo;
                    t.group = buttonGroup;
                    t.onValueChanged.AddListener(on => popupManager.Activate(t));
                });
                // Back (or a touch outside) closes the popup by switching its button off.
                Engine.AddComponent<HideOnTouch>(lobbyPopups[i], h => h.currentToogle = toggle);
            }
        }

        /// <summary>
        /// The room row gets a RoomItem, and its customToogle is a CustomToogle added to the same
        /// row object with no further setup.
        /// </summary>
        static void LobbyPrefabs()
        {
            Engine.RegisterPrefab("UIPrefabs/RoomItem", row => Build<RoomItem>(row, r => r.customToogle = Engine.AddComponent<CustomToogle>(row, t => { })));
        }

        static void LoadingScene()
        {
            Camera();
            var canvas = Child(null, "Canvas");
            var popupParent = Child(canvas, "Popups");
            var popups = new GameObject[PopupMessages.Length];
            // Popup i is named after PopUpType value i, so the entries of PopupMessages must
            // follow the enum's order.
            for (int i = 0; i < popups.Length; i++) popups[i] = Popup(popupParent, ((PopUpType)i) + "Popup", PopupMessages[i]);
            var currencyPopups = Engine.AddComponent<CurrencyPopupManager>(popupParent, p => p.popups = popups);
            Label(canvas, "LoadingMapText", "Loading the map . . .");
            Engine.AddComponent<LoadingMapScene>(canvas, l => l.popUpManager = currencyPopups);
        }
    }
}
