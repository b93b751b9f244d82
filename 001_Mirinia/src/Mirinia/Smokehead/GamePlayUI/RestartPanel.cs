/*
 * Shows how much energy another round costs. On tap, it either spends that energy and raises
 * RESPAWN or, when the player has too little, raises EXIT.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Mirinia.Smokehead.GamePlayUI
{
    public class RestartPanel : PanelBase
    {
        public EnergyManager energyManager;
        public Text energyRequired;

        private void OnEnable()
        {
            energyRequired.text = string.Empty + energyManager.energyRequiredToPlay;
        }

        // On Button
        public void OnExitButtonClick()
        {
            InvokeEvent(UIActionType.EXIT, null);
        }

        public void OnTapToPlay()
        {
            // With 3 energy and 5 required, EXIT is raised; with exactly 5, the energy is spent
            // and RESPAWN is raised.
            if (energyManager.energyCount >= energyManager.energyRequiredToPlay)
            {
                // Energy is taken before the event is raised.
                energyManager.SubstructEnergy(energyManager.energyRequiredToPlay, EnergyAvilableCallback.Non);
                InvokeEvent(UIActionType.RESPAWN, null);
            }
            else
            {
                InvokeEvent(UIActionType.EXIT, null);
            }           
        }
    }
}
