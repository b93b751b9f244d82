/*
 * Switches the aiming UI when a gun zooms. It listens to the static Gun events while enabled,
 * loads the scope image from Resources on request, and hides the crosshair while zoomed in.
 */
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Weapon;
using UnityEngine;
using UnityEngine.UI;

public class ZoomHandler : MiriniaMonoBehaviour
{
    [SerializeField] private CrossHair crossHair;
    [SerializeField] private GameObject gunPointer;
    [SerializeField] private Image uiScope;

    private void OnEnable()
    {
        Gun.SetScopeSprite += SetScopeSprite;
        Gun.UpdateZoomUI += SetZoomUI;
    }

    private void OnDisable()
    {
        Gun.SetScopeSprite -= SetScopeSprite;
        Gun.UpdateZoomUI -= SetZoomUI;
    }

    void SetScopeSprite(string spritePath)
    {
        uiScope.sprite = Resources.Load<Sprite>(spritePath);
    }

    /// <summary>
    /// Normal and unknown scope types swap the crosshair for the gun pointer, Scope types show the
    /// scope image, and RenderTexture only hides the crosshair.
    /// </summary>
    void SetZoomUI(ScopeType scopeType, bool isZoomIn)
    {
        switch (scopeType)
        {
            case ScopeType.Normal:
            default:
                {
                    crossHair.Enable(!isZoomIn);
                    gunPointer.SetActive(isZoomIn);
                    break;
                }
            case ScopeType.RenderTexture:
                {
                    crossHair.Enable(!isZoomIn);
                    break;
                }
            case ScopeType.Scope:
                {
                    crossHair.Enable(!isZoomIn);
                    uiScope.gameObject.SetActive(isZoomIn);
                    break;
                }
        }
    }
}
