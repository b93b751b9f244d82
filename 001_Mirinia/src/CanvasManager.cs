/*
 * Switches the in-game canvases between play, game-over and pause views by turning the GameObjects
 * assigned in the Inspector on and off.
 */
using UnityEngine;

public class CanvasManager : MonoBehaviour
{
	public GameObject gameTimerCanvas;
	public GameObject pauseSettingsCanvas;
	public GameObject gameOverCanvas;

	public GameObject gameInfoCanvas;
	public GameObject inputControlsCanvas;

	/// <summary>
	/// Play view: shows the controls, the timer and the info canvas together.
	/// </summary>
	public void                ShowInputCanvas()
	{

		inputControlsCanvas.SetActive (true);
		gameTimerCanvas.SetActive (true);
		gameInfoCanvas.SetActive (true);
	}

	public void                HideInputCanvas()
	{
		
	}

	public void                ShowGameOverCanvas()
	{
		gameOverCanvas.SetActive (true);
		inputControlsCanvas.SetActive (false);
		gameTimerCanvas.SetActive (false);
	}

	/// <summary>
	/// Restores the play view only while the game-over canvas is showing, so calling it during
	/// normal play changes nothing; gameInfoCanvas is left as it is.
	/// </summary>
	public void                HideGameOverCanvas()
	{
		if (gameOverCanvas.activeSelf)
		{
			gameOverCanvas.SetActive (false);
			inputControlsCanvas.SetActive (true);
			gameTimerCanvas.SetActive (true);
		}
	}

	public void                ShowPauseSettingsCanvas()
	{
		pauseSettingsCanvas.SetActive (true);
	}

	public void                HidePauseSettingsCanvas()
	{
		pauseSettingsCanvas.SetActive (false);
	}
}
