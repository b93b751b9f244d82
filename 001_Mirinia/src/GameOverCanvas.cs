/*
 * Shows a countdown until the next round while the server reports GameOver, and "00:00" at any
 * other time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverCanvas : MonoBehaviour
{
    public Text gameRestartTimeText;
    public CanvasManager canvasManager;
    public MultiplayerServer mpServer;
    public double gameOverTime = 30;

    public void Update()
    {
        if(mpServer.State == GameState.GameOver)
        {
            // The seconds already spent in GameOver are passed in as the time that has passed.
            gameRestartTimeText.text = GetTimeLeftToRestart(mpServer.m_EndRoundTime);
        }
        else
        {
            gameRestartTimeText.text = "00:00";
        }
    }

    public string GetTimeLeftToRestart(double timePassed)
    {    
        // With 30 seconds allowed and 12.4 passed, 17.6 is left, which gives "0:17". At -2 left,
        // minutes floor to -1 and seconds become -2, and both clamp to 0, which gives "0:00".
        double timeLeft = gameOverTime - timePassed;
        int minutes = Mathf.FloorToInt((float)timeLeft / 60);
        int seconds = Mathf.FloorToInt((float)timeLeft) % 60;
        minutes = ( minutes >= 0 ) ? minutes : 0;
        seconds = ( seconds >= 0 ) ? seconds : 0;           
        return ( ( minutes.ToString() ) + ":" + ( seconds.ToString( "00" ) ) );
    }
}
