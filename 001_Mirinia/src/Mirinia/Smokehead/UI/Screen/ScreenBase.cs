using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen
{
    /// <summary>
    /// Base of the profile scene's screens: finds the top menu, carries messages to the main screen
    /// and records analytics events (there is no analytics service: they are logged).
    /// </summary>
    public class ScreenBase : MonoBehaviour
    {
        public static event Action<ProfileSceneActionType, object> SendMessageToMainScreen;

        protected TopMenu topMenu;

        protected virtual void Awake()
        {
            FindTopMenu();
        }

        protected virtual void OnEnable()
        {
            FindTopMenu();
        }

        protected virtual void OnDisable()
        {
        }

        void FindTopMenu()
        {
            if (topMenu != null)
            {
                return;
            }
            GameObject topMenuObject = GameObject.FindGameObjectWithTag(Tag.TOP_MENU);
            if (topMenuObject != null)
            {
                topMenu = topMenuObject.GetComponent<TopMenu>();
            }
        }

        protected void OnMessageSendToMainScreen(ProfileSceneActionType actionType, object data = null)
        {
            if (SendMessageToMainScreen != null)
            {
                SendMessageToMainScreen(actionType, data);
            }
        }

        protected void SendAnalyticsEvent(string eventName, Dictionary<string, object> param)
        {
            Debug.Log("Analytics " + eventName + ": " + string.Join(", ", param.Select(p => p.Key + "=" + p.Value)));
        }

        /// <summary>
        /// An event named after the screen that sends it.
        /// </summary>
        protected void SendAnalyticsEvent(Dictionary<string, object> param)
        {
            SendAnalyticsEvent(GetType().Name, param);
        }
    }
}
