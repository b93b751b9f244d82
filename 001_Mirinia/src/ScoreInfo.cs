/*
 * Shows the gained score as "+N", counting up from 0 over frames. It holds until showTime has
 * passed since the start, then hides the base, the text and its own GameObject. The coroutine is
 * started by name, so it can also be stopped by name, and isActive marks it as running.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreInfo : MonoBehaviour
{

    [SerializeField]
    RectTransform scoreBase;
    [SerializeField]
    Text score;
    int gainScore;
    bool isActive;
    public float showTime = 1f;

    void OnEnable()
    {
        if(isActive)
        {
            StopCoroutine("ShowScoreAnimatio");
            gameObject.SetActive(false);
            isActive = false;
        }
    }

    void OnDisable()
    {
        // Disabling stops the animation, so the next score starts afresh.
        isActive = false;
    }

    public void SetScore(int gainScore)
    {
        this.gainScore = gainScore;
        // The coroutine is started by string so that StopCoroutine with the same string can stop
        // it.
        StartCoroutine("ShowScoreAnimatio", showTime);
    }

    IEnumerator ShowScoreAnimatio(float time)
    {
        isActive = true;
        float currentTime = 0f;
        int currentScore = 0;
        scoreBase.gameObject.SetActive(true);
        score.gameObject.SetActive(true);
        score.text = "+"+0;
        // The step is a fifteenth of the gain, kept between 1 and 10. For example, 300 steps by 10
        // over 30 frames, 45 steps by 3 over 15 frames, and 5 steps by 1. A gain of 0 or less
        // skips the count and shows +0.
        int incri = gainScore / 15;
        incri = Mathf.Clamp(incri, 1, 10);
        while (currentScore < gainScore)
        {
            currentScore += incri;
            // Clamping stops the last step from going past the gain.
            currentScore = Mathf.Clamp(currentScore, 0, gainScore);
            score.text = "+" + currentScore;
            // Time spent counting counts towards showTime, so the hold only waits for what is
            // left, and there is no hold at all if counting took longer.
            currentTime += Time.deltaTime;
            yield return null;
        }
        score.text = "+" + gainScore;
        while (currentTime < time)
        {
            currentTime += Time.deltaTime;
            yield return null;
        }
        scoreBase.gameObject.SetActive(false);
        score.gameObject.SetActive(false);
        gameObject.SetActive(false);
        isActive = false;
    }
}
