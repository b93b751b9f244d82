/*
 * Keeps its player list object active while the pause panel is shown and hides it again when the
 * panel closes. Its three buttons raise SETTINGS, RESUME and EXIT actions through the shared
 * PanelBase event for the game manager to handle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class PausePanel : PanelBase
    {
        #region INSPECTOR_VAR
        
        public PlayerListBase playerListBase;

        #endregion //INSPECTOR_VAR

        #region UNITY_CALLBACKS

        void OnEnable()
        {
            playerListBase.gameObject.SetActive(true);
        }

        void OnDisable()
        {
            playerListBase.gameObject.SetActive(false);
        }

        #endregion //UNITY_CALLBACKS

        public void UpdatePlayerList(MPGameType mpGameType)
        {
            if (mpGameType == MPGameType.DeathMatch)
            {
                playerListBase.UpdatePausePlayersList();
            }
            else
            {
                playerListBase.UpdatePausePlayersList();
            }
        }

        public void OnSettingsPressed()
        {
            // Only raises the action; opening the settings panel is left to whoever handles the
            // event.
            InvokeEvent(UIActionType.SETTINGS, null);
        }

        public void OnResumePressed()
        {
            InvokeEvent(UIActionType.RESUME, null);
        }

        public void OnExitPressed()
        {
            InvokeEvent(UIActionType.EXIT, null);
        }
    }
}
