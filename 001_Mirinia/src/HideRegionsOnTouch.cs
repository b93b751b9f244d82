/*
 * A region popup that hides itself and shows gameObjectToShow again on a pointer-down or a back
 * press. While enabled it sets MainScreen.isPopupEnable and listens for back presses.
 */
using UnityEngine;

using UnityEngine.EventSystems;
using Mirinia.Smokehead.UI.Screen;

public class HideRegionsOnTouch : MonoBehaviour, IPointerDownHandler
{
    public GameObject gameObjectToShow;

    void OnEnable()
    {
        MainScreen.isPopupEnable = true;
        TopMenu.OnBackPress += ShowSelectedRegion;
    }
    void OnDisable()
    {
        MainScreen.isPopupEnable = false;
        TopMenu.OnBackPress -= ShowSelectedRegion;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        ShowSelectedRegion();
    }

    void ShowSelectedRegion()
    {
        // Deactivating runs OnDisable, which unsubscribes and clears the popup flag.
        gameObject.SetActive(false);
        if (gameObjectToShow != null)
        {
            gameObjectToShow.SetActive(true);
        }
    }
}
