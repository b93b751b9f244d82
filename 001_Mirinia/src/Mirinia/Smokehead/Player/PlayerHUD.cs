using Mirinia.Smokehead.GamePlayUI;
using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's health and armour on the match's input panel.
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
            inputPanel.HealthText.text = string.Empty + playerController.Health;
        }

        public void UpdateArmorHealthText()
        {
            inputPanel.ArmorText.text = string.Empty + playerController.ArmorHealth;
        }

        public void OnPlayerDie()
        {
            inputPanel.HealthText.text = "0";
        }

        public void OnRespawn()
        {
            UpdateHealthText();
            UpdateArmorHealthText();
        }
    }
}
