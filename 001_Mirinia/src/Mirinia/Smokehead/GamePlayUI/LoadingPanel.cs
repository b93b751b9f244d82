/*
 * Fills the pre-match loading panel when it is enabled: one text per mission description, the
 * current map name, and a background sprite from Resources with a fixed description for four known
 * map names. An unknown name leaves the previous sprite and description in place. The ready button
 * raises READY_BUTTON through InvokeEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead;

namespace Mirinia.Smokehead.GamePlayUI {
	public class LoadingPanel : PanelBase {

		public  Text mapName;
		public Text mapDescription;
		public Image mapLoadingBg;
		public PlayerMissionData playerMissionData;
		public Text[] missionText;

		public void OnReadyButtonClick()
		{
			InvokeEvent(UIActionType.READY_BUTTON,null);
		}
		
		void OnEnable()
		{
			for (int i = 0; i < missionText.Length; i++) {
				// Mission i fills text i, so playerMissions needs at least as many entries as
				// missionText.
				missionText[i].text = playerMissionData.playerMissions[i].Description;
			}
			mapName.text = GameManager.instance.currentGame.GetMapName();
			switch(GameManager.instance.currentGame.GetMapName())
			{
			case "Terminal":
				// The sprite must sit at this path under a Resources folder; Resources.Load
				// returns null when the asset is missing.
				mapLoadingBg.sprite = Resources.Load<Sprite>("Sprites/LoadingScreen/Terminal");
				mapDescription.text = "Bay area near dock is under conflict. Lots of containers, "+
					"heavy machineries, old godowns makes it easy to hide and shoot but "+
						"it equally make it difficult to find and shoot. ";
				break;
			case "Nuke":
				mapLoadingBg.sprite = Resources.Load<Sprite>("Sprites/LoadingScreen/Nuke");
				mapDescription.text = "Turning power generation facility into dark place to enrich "+
						"nuclear fissile material to gain step ahead. ";
				break;
			case "Inferno":
				mapLoadingBg.sprite = Resources.Load<Sprite>("Sprites/LoadingScreen/Inferno");
				mapDescription.text = "Network of underground tunnels beneath secret hideout "+
						"providing idle place to research and launch new attacks secretly. ";
				break;
			case "AirBase":
				mapLoadingBg.sprite = Resources.Load<Sprite>("Sprites/LoadingScreen/AirBase");
				mapDescription.text = "Attack on airbase launched to achieve strategic advantage, "+
						"to hold firm presence is required. Scattered luggage, "+
						"trolleys etc. make it difficult to move. ";
				break;
			default:
				break;
			}
		}
	}
}
