/*
 * Shows the 2D minimap object when this panel is enabled and hides it when the panel is disabled.
 */
using UnityEngine;

namespace Mirinia.Smokehead.GamePlayUI
{   
    public class MiniMapPanel : PanelBase
    {
        #region INSPECTOR_VAR
        
        [SerializeField]
        private GameObject miniMap2D;

        #endregion

        #region UNITY_CALLBACKS

        void OnEnable()
        {
            miniMap2D.SetActive(true);
        }

        void OnDisable()
        {
            miniMap2D.SetActive(false);
        }

        #endregion //UNITY_CALLBACKS
    }
}
