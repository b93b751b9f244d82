/*
 * Shows the main screen whenever this store object is enabled, and hides every screenList entry
 * whenever it is disabled.
 */
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen.Store
{
    public class StoreScreenManager : MonoBehaviour
    {
        public GameObject[] screenList,
                            modelList;
        public GameObject mainScreen;
        public WeaponScreen weaponScreen;

        private void OnEnable()
        {
            mainScreen.SetActive(true);
        }

        public void Init()
        {
            this.gameObject.SetActive(false);
        }

        private void OnDisable()
        {
            // Hiding these on close means the next OnEnable opens the store at the main screen.
            for (int i = 0; i < screenList.Length; i++)
                screenList[i].SetActive(false);
        }
    }
}
