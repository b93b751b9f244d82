/*
 * Central switchboard for the gameplay UI: callers name a panel with a PanelType, and this class
 * routes show, hide and update requests to the matching panel set in the Inspector. The
 * team-select panel is held as a plain GameObject and is switched with SetActive, while the others
 * go through PanelBase.TooglePanel. In this class the respawn panel is reached only through the
 * overload that also carries a payload. The remaining methods forward item toggles, player-list
 * refreshes and messages to the game-info and pause panels.
 */
using UnityEngine;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class PanelManager : MonoBehaviour
    {
        #region INSPECTOR VAR'S
       
        [SerializeField]
        private LoadingPanel loadingPanel;

        [SerializeField]
        private SpawnPanel spawnPanel;

        [SerializeField]
        private RestartPanel restartPanel;

        [SerializeField]
        private InputPanel inputPanel;

        [SerializeField]
        private GameTimerPanel gameTimerPanel;

        [SerializeField]
        private GameObject selectTeamPanel;

        [SerializeField]
        private PausePanel pausePanel;

        [SerializeField]
        private SettingsPanel settingsPanel;

        [SerializeField]
        private GameOverPanel gameOverPanel;

        [SerializeField]
        private RespawnPanel respawnPanel;

        [SerializeField]
        private GameInfoPanel gameInfoPanel;

        [SerializeField]
        private MiniMapPanel miniMapPanel;

        #endregion //INSPECTOR VAR'S

        public InputPanel InputPanel
        {
            get
            {
                return inputPanel;
            }
        }

        #region ACTIVATE DEACTIVATE

        public void TogglePanel(PanelType panelType, bool isEnable)
        {
            // PanelType values without a case here, such as RESPAWN, fall to default and do
            // nothing.
            switch (panelType)
            {
                case PanelType.LOADING:
                    loadingPanel.TooglePanel(isEnable);
                    break;

                case PanelType.SPAWN:
                    spawnPanel.TooglePanel(isEnable);
                    break;

                case PanelType.INPUT:
                    inputPanel.TooglePanel(isEnable);
                    break;

                // selectTeamPanel is a GameObject rather than a PanelBase, so SetActive is called
                // even when the state already matches.
                case PanelType.TEAM_SELECT:
                    selectTeamPanel.SetActive(isEnable);
                    break;

                case PanelType.PAUSE:
                    pausePanel.TooglePanel(isEnable);
                    break;

                case PanelType.TIMER:
                    gameTimerPanel.TooglePanel(isEnable);
                    break;

                case PanelType.RESTART:
                    restartPanel.TooglePanel(isEnable);
                    break;

                case PanelType.GAME_OVER:
                    gameOverPanel.TooglePanel(isEnable);
                    break;
                case PanelType.GAME_INFO:
                    gameInfoPanel.TooglePanel(isEnable);
                    break;
                case PanelType.SETTINGS:
                    settingsPanel.TooglePanel(isEnable);
                    break;
                case PanelType.MINI_MAP:
                    miniMapPanel.TooglePanel(isEnable);
                    break;
                default:
                    break;
            }
        }

        public void ResetPanel(PanelType panelType)
        {
            switch (panelType)
            {
                case PanelType.LOADING:
                    break;

                case PanelType.SPAWN:
                    break;

                case PanelType.INPUT:
                    break;

                case PanelType.TEAM_SELECT:
                    break;

                case PanelType.PAUSE:
                    break;

                case PanelType.TIMER:
                    break;

                case PanelType.GAME_OVER:
                    break;
                case PanelType.GAME_INFO:
                    break;
                case PanelType.SETTINGS:
                    break;
                case PanelType.MINI_MAP:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Only RESPAWN is handled; any other type is ignored.
        /// </summary>
        public void TogglePanel(PanelType panelType, bool isEnable, object objectType)
        {
            switch (panelType)
            {
                case PanelType.RESPAWN:
                    // The panel is switched first, which on enable starts its countdown; the
                    // payload is applied after that.
                    respawnPanel.TooglePanel(isEnable);
                    respawnPanel.ToggleItem(ItemType.RESPAWN_PROGRESS, true);
                    // This three-argument call reaches RespawnPanel's override, which casts a
                    // non-null objectType to WhoKilled and hands it to the killed screen.
                    respawnPanel.ToggleItem(ItemType.KILLED_SCREEN, true, objectType);
                    respawnPanel.ToggleItem(ItemType.TAP_TO_RESPAWN_TEXT, false);
                    break;

                default:
                    break;
            }
        }

        #endregion //ACTIVATE DEACTIVATE

        public void ToggleGameInfoItem(ItemType itemType, bool isEnable)
        {
            // Forwards to the game-info panel's two-argument ToggleItem.
            gameInfoPanel.ToggleItem(itemType, isEnable);
        }

        public void UpdatePausePanelList(MPGameType mpGameType)
        {
            // Forwards to the pause panel, which refreshes its player list.
            pausePanel.UpdatePlayerList(mpGameType);
        }

        public void SendMessageToGameInfo(MessageType messageType, object message)
        {
            // Forwards the message type and payload unchanged to the game-info panel.
            gameInfoPanel.OnMessageReceved(messageType, message);
        }
    }
}
