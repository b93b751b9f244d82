using UnityEngine;

namespace Mirinia.Smokehead.Player
{
    /// <summary>
    /// The player's mark on the mini-map: shown for a while after the player fires, so others can
    /// spot the shot.
    /// </summary>
    public class PlayerIconManager : MonoBehaviour
    {
        [SerializeField] private GameObject firingIcon;
        [SerializeField] private float showTime = 2f;

        public void OnStartFireReaction()
        {
            firingIcon.SetActive(true);
            CancelInvoke("HideFiringIcon");
            Invoke("HideFiringIcon", showTime);
        }

        void HideFiringIcon()
        {
            firingIcon.SetActive(false);
        }
    }
}
