// Stand-in for the Easy Tween UI animation plug-in (not its code): no animation is played; each call takes the
// animated object straight to the end state (open: shown at its end position; closed: at its start position).
using UnityEngine;

public class EasyTween : MonoBehaviour
{
    public RectTransform rectTransform;
    public Vector2 startPosition;
    public Vector2 endPosition;
    bool open;

    public void ChangeSetState(bool opened) { open = opened; }

    /// <summary>Opens a closed object and closes an open one.</summary>
    public void OpenCloseObjectAnimation()
    {
        open = !open;
        if (rectTransform == null) return;
        if (open) rectTransform.gameObject.SetActive(true);
        rectTransform.anchoredPosition = open ? endPosition : startPosition;
    }

    public void SetAnimationPosition(Vector2 start, Vector2 end, AnimationCurve easeX, AnimationCurve easeY)
    {
        startPosition = start;
        endPosition = end;
    }
}
