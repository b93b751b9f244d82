using Mirinia.Smokehead.GamePlayUI;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's health and armour on the match's input panel. Only the local player's HUD has
    /// the panel (it is set up for the owner alone); another player's copy shows nothing.
    /// </summary>
    public class PlayerHUD : MonoBehaviour
    {
        private InputPanel inputPanel;
        private PlayerController playerController;

        public void OnAwake()
        {
            inputPanel = GameManager.instance.PanelManager.InputPanel;
            playerController = GetComponentInParent<PlayerController>();
        }

        public void UpdateHealthText()
        {
            if (inputPanel == null)
                return;
            inputPanel.HealthText.text = string.Empty + playerController.Health;
        }

        public void UpdateArmorHealthText()
        {
            if (inputPanel == null)
                return;
            inputPanel.ArmorText.text = string.Empty + playerController.ArmorHealth;
        }

        public void OnPlayerDie()
        {
            if (inputPanel == null)
                return;
            inputPanel.HealthText.text = "0";
        }

        public void OnRespawn()
        {
            UpdateHealthText();
            UpdateArmorHealthText();
        }
    }
}
