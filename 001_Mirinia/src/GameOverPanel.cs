/*
 * Shows two result views that the player flips between by sliding them sideways: one sits centred
 * while the other waits off-screen, and a button press slides both together at 1350 units a second
 * until the incoming view reaches the centre. The current and next fields track which view is
 * shown and which is coming in, and they are swapped when a slide ends so the next press moves the
 * other view. isMoving stops a second slide from starting while one is running. Every frame, each
 * timer label gets the round-restart timer string from the multiplayer server.
 */
using UnityEngine;

public class GameOverPanel : Mirinia.Smokehead.GamePlayUI.PanelBase
{
    public GameObject yourResult;
    public GameObject gameResult;
    public UnityEngine.UI.Text[] timerText;

    /// <summary>
    /// current is the view at or leaving the centre and next is the one coming in; the slide
    /// coroutines swap them on arrival.
    /// </summary>
    RectTransform current;
    RectTransform next;

    public RectTransform leftPosition;
    public RectTransform rightPosition;
    public RectTransform centerPosition;

    bool isMoving = false;

    /// <summary>
    /// Each time the panel opens, the game results start centred and the player's results wait
    /// off-screen on the left, with no slide running (one cut short by a disable is over).
    /// </summary>
    void OnEnable()
    {
        isMoving = false;
        next = yourResult.GetComponent<RectTransform>();
        current = gameResult.GetComponent<RectTransform>();

        current.anchoredPosition = centerPosition.anchoredPosition;
        next.anchoredPosition = leftPosition.anchoredPosition;

        yourResult.SetActive(true);
        gameResult.SetActive(true);
    }

    private void Update()
    {
        // The same string is read once per frame and copied into every label in timerText.
        string timer = GameManager.instance.multiPlayerServer.GetRoundRestartTimer();

        for (int i = 0; i < timerText.Length; i++)
        {
            timerText[i].text = timer;
        }
    }

    void OnDesable()
    {
        yourResult.SetActive(false);
        gameResult.SetActive(false);
    }

    public void LeftButtonClick()
    {
        if (!isMoving)
        {
            // StartCoroutine runs LeftMove up to its first yield before returning, so isMoving is
            // already true when this call ends and a second click in the same frame is ignored.
            StartCoroutine("LeftMove");
        }       
    }

    public void RightButtonClick()
    {
        if(!isMoving)
        {
            StartCoroutine("RightMove");
        }
    }

    public System.Collections.IEnumerator LeftMove()
    {
        isMoving = true;
        // The incoming view is first placed at the right edge, wherever the last slide left it, so
        // it enters from the right while the centred view leaves to the left.
        next.anchoredPosition = rightPosition.anchoredPosition;
        while (true)
        {
            // Both views move by the same frame-scaled step, so they stay a fixed distance apart;
            // at 60 frames a second the step is about 22.5 units.
            float deltaX = 1350 * Time.deltaTime;
            float x = current.anchoredPosition.x - deltaX;
            // The clamp stops the outgoing view at leftPosition and the incoming view at
            // centerPosition, which relies on the left x being below the centre x and the centre x
            // being below the right x.
            x = Mathf.Clamp(x, leftPosition.anchoredPosition.x, centerPosition.anchoredPosition.x);
            current.anchoredPosition = new Vector2(x, current.anchoredPosition.y);

            x = next.anchoredPosition.x - deltaX;
            x = Mathf.Clamp(x, centerPosition.anchoredPosition.x, rightPosition.anchoredPosition.x);
            next.anchoredPosition = new Vector2(x, next.anchoredPosition.y);

            // x holds the incoming view's clamped position, so this exact comparison becomes true
            // on the frame the clamp pins it to the centre; the roles then swap and the loop ends
            // without another yield.
            if (x == centerPosition.anchoredPosition.x)
            {
                RectTransform temp = current;
                current = next;
                next = temp;
                isMoving = false;
                break;
            }

            yield return null;
        }
    }

    public System.Collections.IEnumerator RightMove()
    {

        isMoving = true;
        // Mirror of LeftMove: the incoming view starts at leftPosition and both views move right.
        next.anchoredPosition = leftPosition.anchoredPosition;
        while (true)
        {
            float deltaX = 1350 * Time.deltaTime;
            float x = current.anchoredPosition.x + deltaX;
            x = Mathf.Clamp(x, centerPosition.anchoredPosition.x, rightPosition.anchoredPosition.x);
            current.anchoredPosition = new Vector2(x, current.anchoredPosition.y);

            x = next.anchoredPosition.x + deltaX;
            x = Mathf.Clamp(x, leftPosition.anchoredPosition.x, centerPosition.anchoredPosition.x);
            next.anchoredPosition = new Vector2(x, next.anchoredPosition.y);

            if (x == centerPosition.anchoredPosition.x)
            {
                RectTransform temp = current;
                current = next;
                next = temp;
                isMoving = false;
                break;
            }

            yield return null;
        }
    }
}
