/*
 * Base class for the gameplay panels. It gives them one static event, shared by every panel, for
 * sending UI actions to the game manager. It also provides empty ToggleItem hooks for subclasses
 * to override, a cached reference to the panel's GameObject, and TooglePanel for showing or hiding
 * the panel.
 */
using System;
using UnityEngine;

namespace Mirinia.Smokehead.GamePlayUI
{
    public class PanelBase : MonoBehaviour
    {
        public static event Action<UIActionType, object> SendMessageToGameManager;

        #region KEYS

        protected GameObject m_GameObject;
        #endregion KEYS

        // @note invoke even to game manager
        protected virtual void InvokeEvent(UIActionType uiActionType, object objectType = null)
        {
            // The event is invoked without a null check, so a handler must be subscribed before
            // any panel calls this.
            SendMessageToGameManager(uiActionType, objectType);
        }

        public virtual void ToggleItem(ItemType itemType, bool isEnable)
        {
        }

        public virtual void ToggleItem(ItemType itemType, bool isEnable, object objectType)
        {
        }
        public GameObject GameObject
        {
            get
            {
                // Looked up on first use and reused afterwards.
                if(m_GameObject == null)
                {
                    m_GameObject = this.gameObject;
                }
                return m_GameObject;
            }
        }

        public void TooglePanel(bool value)
        {
            if (value)
            {
                // SetActive is called only when the current active state differs from the
                // requested one.
                if (!GameObject.activeSelf)
                {
                    GameObject.SetActive(true);
                }              
            }
            else
            {
                if (GameObject.activeSelf)
                {
                    GameObject.SetActive(false);
                }               
            }
        }
    }
}
