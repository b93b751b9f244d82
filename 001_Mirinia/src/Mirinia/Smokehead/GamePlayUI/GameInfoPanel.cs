/*
 * Routes in-game notifications to HUD pieces. ToggleItem shows or hides the game-mode banner and
 * the blood overlay, and ShowScore forwards points to ScoreInfo. EnableGameObjs switches on one
 * award object per GameDataType. OnMessageReceved turns network events into rich-text lines shown
 * through GameMessage. Each message case casts its payload directly, so the payload's runtime type
 * must match the MessageType.
 */
using UnityEngine;
using Mirinia.Smokehead;

namespace Mirinia.Smokehead.GamePlayUI {
	public class GameInfoPanel : PanelBase {
		[SerializeField]
		GameObject gameMode;
		
		[SerializeField]
		GameObject bloodSprite;
		
		[SerializeField]
		ScoreInfo scoreInfo;
		
		[SerializeField]
		GameObject score,kill,doubleKill,tripleKill,quadKill,rageKill,longShot,headShot,mission,achivement;
		
		[SerializeField]
		GameMessage gameMessages;

		public override void ToggleItem (ItemType itemType, bool isEnable)
		{
			// Item types other than these two are ignored by this panel.
			switch(itemType)
			{
				case ItemType.GAME_MODE_SPRITE:
					gameMode.SetActive(isEnable);
					break;
				case ItemType.BLOOD_SPRITE:
					bloodSprite.SetActive(isEnable);
					break;
				default:
					break;
			}
		}
		
		public void ShowScore(int gainScore)
		{
			scoreInfo.SetScore (gainScore);
		}
		
		public void EnableGameObjs(GameDataType type)
		{
			switch(type)
			{
			// Each type activates only its own object. If that object is already active,
			// SetActive(true) does nothing, so its OnEnable does not run again.
			case GameDataType.Score:
				score.SetActive(true);
				break;
			case GameDataType.Achivement:
				achivement.SetActive(true);
				break;
			case GameDataType.HeadShot:
				headShot.SetActive(true);
				break;
			case GameDataType.Kill:
				kill.SetActive(true);
				break;	
			case GameDataType.DoubleKill:
				doubleKill.SetActive(true);
				break;
			case GameDataType.LongShot:
				longShot.SetActive(true);
				break;
			case GameDataType.QuadKill:
				quadKill.SetActive(true);
				break;
			case GameDataType.RageKill:
				rageKill.SetActive(true);
				break;
			case GameDataType.TripleKill:
				tripleKill.SetActive(true);
				break;
			case GameDataType.Mission:
				mission.SetActive(true);
				break;
			default: break;
			}
		}
		
		public void OnMessageReceved( MessageType messageType,object message)
		{
			string displayMessage = string.Empty;
			switch(messageType)
			{
			case MessageType.Connected:
				// Connected and Disconnected carry a PhotonPlayer, and the text uses Unity
				// rich-text tags for bold and colour.
				PhotonPlayer photonPlayer = (PhotonPlayer)message;
				displayMessage = "<b><color=green>"+photonPlayer.name+"</color> </b> has joined game";
				gameMessages.ShowInfo(displayMessage);
				break;
			case MessageType.Disconnected:
				PhotonPlayer leavingPlayer = (PhotonPlayer)message;
				displayMessage = "<b><color=red>"+leavingPlayer.name+"</color> </b> has left game";
				gameMessages.ShowInfo(displayMessage);
				break;
			case MessageType.KilledType:
				WhoKilled whoKilled = (WhoKilled)message;
				// Both ids are looked up in the current room. If either player has already left,
				// Find returns null and no line is shown.
				PhotonPlayer killer = PhotonPlayer.Find(whoKilled.playerId);
				PhotonPlayer killedPlayer = PhotonPlayer.Find(whoKilled.playerIdWhoGotKilled);
				if(killer != null && killedPlayer!=null)
				{
					displayMessage = "<b>"+killer.name+"<color=red> Killed </color>"+killedPlayer.name+"</b>";
					gameMessages.ShowInfo(displayMessage);
				}
				break;
			case MessageType.Suicide:
				displayMessage = "Someone did suicide";
				gameMessages.ShowInfo(displayMessage);
				break;
			case MessageType.FlagMatch:
				// Flag messages need a local player controller; without one, nothing is shown.
				if(GameManager.instance.playerController !=null)
				{
					FlagMessages flagMsg = (FlagMessages)message;
					PlayerExtension.Team currentTeam = GameManager.instance.playerController.Team;
					int currentplayerId = GameManager.instance.playerController.PhotonView.owner.ID;
					// When the teams match, the local player's own flag is involved, so events are
					// worded as enemy actions. Otherwise the flag is the enemy's, and the wording
					// depends on whether flagMsg.playerId matches the local owner ID.
					if(currentTeam == flagMsg.flagTeam)
					{
						switch(flagMsg.type)
						{
						 case FlagMessageType.CAPTURE:
							displayMessage = "Your flag has reached"+
								"<b><color=red>enemy base</color> </b>";
							break;
						 case FlagMessageType.DROP:
							displayMessage = "Your flag has been dropped by "+
								"<b><color=red>enemy</color> </b>";
							break;
						 case FlagMessageType.RETURN:
							displayMessage = "Your <b><color=red>flag</color> </b> has returned"+
								" to its base";
							break;
						 case FlagMessageType.PICKUP:
							displayMessage = "Your flag has been picked by "+
								"<b><color=red>enemy</color> </b>";
							break;
						default:
							break;
						}
					}
					else
					{
						switch(flagMsg.type)
						{
						case FlagMessageType.CAPTURE:
							if(currentplayerId == flagMsg.playerId)
							{
								displayMessage = "Yes!!! <b><color=green>Flag</color> </b>"+
									" Captured";
							}
							else
							{
								displayMessage = "Enermy <b><color=green>Flag</color> </b>"+
									"reached your base";
							}
							break;
						case FlagMessageType.DROP:
							// When the local player is the one who dropped the flag,
							// displayMessage stays empty, and ShowInfo below still fills a slot
							// with that empty text.
							if(currentplayerId == flagMsg.playerId)
							{
							}
							else
							{
								displayMessage = "Your <b><color=green>friend</color> </b> "+
									"has dropped enemy flag";
							}
							break;
						case FlagMessageType.RETURN:
							displayMessage = " <b><color=red>Enemy </color> </b> flag has"+
								" returned to its base";
							break;
						case FlagMessageType.PICKUP:
							if(currentplayerId == flagMsg.playerId)
							{
								displayMessage = "Take Enemy<b><color=green>Flag</color> </b>"+
									"to your base";
							}
							else
							{
								displayMessage = "Your <b><color=green>friend</color> </b> has "+
									"Picked Up enemy flag";
							}
							break;
						default:
							break;
						}
					}
					// Flag types outside the four handled cases also arrive here with an empty
					// message.
					gameMessages.ShowInfo(displayMessage);
				}
				break;
			default:
				break;
			}
		}
	}
}
