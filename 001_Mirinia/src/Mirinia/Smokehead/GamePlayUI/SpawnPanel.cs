/*
 * On enable, if the server is in GameOver, shows the wait message instead of tap-to-play. It then
 * polls CheckGameState, first after 0.1 s and then every 5 s, until the state is Running or
 * Initializating; at that point tap-to-play comes back and polling stops. The buttons forward
 * TAP_TO_PLAY and EXIT through InvokeEvent.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class SpawnPanel : PanelBase
    {
        [SerializeField]
        GameObject tapToPlay;
        [SerializeField]
        GameObject serverFull;
        [SerializeField]
        GameObject pleaseWait;
        private void OnEnable()
        {
            if (GameManager.instance.multiPlayerServer.State == GameState.GameOver)
            {
                pleaseWait.SetActive(true);
                tapToPlay.SetActive(false);
                // Invoked by method name, so renaming CheckGameState would quietly stop the
                // polling.
                InvokeRepeating("CheckGameState", 0.1f, 5);
            }
        }

        public void OnTapToPlay()
        {
            InvokeEvent(UIActionType.TAP_TO_PLAY);
        }

        public void OnExitButtonClick()
        {
            InvokeEvent(UIActionType.EXIT);
        }

        void CheckGameState()
        {
            GameState state = GameManager.instance.multiPlayerServer.State;
            if(state ==GameState.Running || state ==GameState.Initializating)
            {
                tapToPlay.SetActive(true);
                pleaseWait.SetActive(false);
                CancelInvoke("CheckGameState");
            }
        }
    }
}
