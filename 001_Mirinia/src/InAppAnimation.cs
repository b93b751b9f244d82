/*
 * Shows a purchased item's sprite and value. Set puts the image holder back at the anchor origin
 * and unit scale, resets the tween state, reactivates it and fills the sprite and text;
 * PlayTweenAnimation then runs the tween.
 */
using UnityEngine;
using UnityEngine.UI;

public class InAppAnimation : MonoBehaviour
{
    [SerializeField]
    private EasyTween purchaseTween;
    [SerializeField]
    private RectTransform purchaseImageParent;
    [SerializeField]
    private Image purchaseImage;
    [SerializeField]
    private Text purchaseValue;

    private Animator m_Animator;

    private void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    public void Set(Sprite purchaseSprite, string purchaseValue)
    {
        // Resetting here clears any offset or scale left from the previous play.
        purchaseImageParent.anchoredPosition = Vector2.zero;
        purchaseImageParent.localScale = Vector3.one;

        purchaseTween.ChangeSetState(false);
        purchaseImageParent.gameObject.SetActive(true);

        this.purchaseImage.sprite = purchaseSprite;
        this.purchaseValue.text = purchaseValue;
    }

    public void PlayTweenAnimation()
    {
        purchaseTween.OpenCloseObjectAnimation();
    }

    public void DisableObject()
    {
        gameObject.SetActive(false);
    }

    public EasyTween PurchaseTween
    { get { return purchaseTween; } }

    /// <summary>
    /// Length of layer 0's current Animator state; needs Awake to have cached the Animator.
    /// </summary>
    public float AnimationTime
    { get { return m_Animator.GetCurrentAnimatorStateInfo(0).length; } }
}
