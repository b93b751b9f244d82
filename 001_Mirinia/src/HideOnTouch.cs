/*
 * A ScreenBase popup that closes by switching currentToogle off, either on a pointer-down on this
 * object or on TopMenu's back-press event. While it is enabled it sets MainScreen.isPopupEnable
 * and listens for back presses. When the inherited topMenu is set, it also sends an analytics
 * event carrying the player id.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Mirinia.Smokehead.UI.Screen;
using System.Collections.Generic;

public class HideOnTouch : ScreenBase, IPointerDownHandler
{

    public CustomToogle currentToogle;
    public void OnPointerDown(PointerEventData eventData)
    {
        HideCurrentScreen();
    }

    void HideCurrentScreen()
    {
        // Only the toggle is changed here; what happens to the screen after that is left to the
        // toggle's listeners.
        currentToogle.isOn = false;
    }

    protected override void Awake()
    {
        base.Awake();
    }
    protected override void OnEnable()
    {
        base.OnEnable();
        TopMenu.OnBackPress += HideCurrentScreen;
        MainScreen.isPopupEnable = true;
        // With no topMenu assigned, no analytics event is sent.
        if (topMenu == null)
        {
            return;
        }
        Dictionary<string, object> eventInfo = new Dictionary<string, object>();

        eventInfo.Add("Player", DataManager.instance.playerProfile.PlayerId);

        SendAnalyticsEvent(eventInfo);

    }

    protected override void OnDisable()
    {
        base.OnDisable();
        TopMenu.OnBackPress -= HideCurrentScreen;
        MainScreen.isPopupEnable = false;
    }
}
