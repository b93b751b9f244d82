/*
 * Runs the respawn countdown each time the panel is enabled: a coroutine counts down
 * startRespawnTimer seconds frame by frame and shows the remaining time, then hides the progress
 * view and shows the tap-to-respawn prompt. The three-argument ToggleItem switches those two
 * objects and passes kill details to the killed screen. Disabling the panel shows the progress
 * view again and hides the prompt, and tapping raises RESPAWN to the game manager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class RespawnPanel : PanelBase
    {

        [SerializeField]
        private GameObject respawnProgress;

        [SerializeField]
        private KilledScreen killedScreen;

        [SerializeField]
        private GameObject tapToRespawnTextGameObj;

        [SerializeField]
        private Text respawnTimer;

        [SerializeField]
        private float startRespawnTimer;

        private float m_CurrentRespawnTimer;

        void OnEnable()
        {
            // Unity stops a GameObject's coroutines when it is deactivated, so each enable starts
            // a fresh countdown from the full time.
            StartCoroutine(UpdateRespawnTimer());
        }

        void OnDisable()
        {
            ToggleItem(ItemType.RESPAWN_PROGRESS, true, null);
            ToggleItem(ItemType.TAP_TO_RESPAWN_TEXT, false, null);
            ToggleItem(ItemType.KILLED_SCREEN, false, null);
        }

        public override void ToggleItem(ItemType itemType, bool isEnable, object objectType)
        {
            switch (itemType)
            {
                case ItemType.RESPAWN_PROGRESS:
                    respawnProgress.SetActive(isEnable);
                    break;
                case ItemType.TAP_TO_RESPAWN_TEXT:
                    tapToRespawnTextGameObj.SetActive(isEnable);
                    break;
                case ItemType.KILLED_SCREEN:
                    // Only a non-null payload is applied, and it must be a WhoKilled because it is
                    // cast without a check.
                    if (objectType != null)
                    {
                        killedScreen.SetWhoKilledInfo((WhoKilled)objectType);
                    }                   
                    break;
                default:
                    break;
            }
        }

        IEnumerator UpdateRespawnTimer()
        {
            m_CurrentRespawnTimer = startRespawnTimer;

            // With startRespawnTimer at zero or below, the loop never runs and the prompt appears
            // right away.
            while (m_CurrentRespawnTimer > 0)
            {
                m_CurrentRespawnTimer -= Time.deltaTime;
                // F0 rounds to whole seconds, so 4.6 seconds left shows as 5.
                respawnTimer.text = m_CurrentRespawnTimer.ToString("F0");

                yield return null;
            }
          
            ToggleItem(ItemType.RESPAWN_PROGRESS, false, null);
            ToggleItem(ItemType.TAP_TO_RESPAWN_TEXT, true, null);
        }

        public void OnRespawnClick()
        {
            InvokeEvent(UIActionType.RESPAWN, null);
        }
    }
}
