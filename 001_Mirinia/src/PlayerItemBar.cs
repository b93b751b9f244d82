/*
 * Renders one scoreboard row for a PlayerInfo and clears it again. Non-spectators get a kill sign,
 * rank, score, kills, deaths and a whole-number kill/death ratio, with the name shown in red while
 * dead. Spectators get only their name.
 */
using UnityEngine;
using UnityEngine.UI;
using Mirinia.Smokehead.Player.Data;

public class PlayerItemBar : MonoBehaviour {

	public KillSignData killSignData;
	public RankListData rankListData;
	public Image killSign;
	public Image rank;
	public new Text name;
	public Text score;
	public Text kills;
	public Text deaths;
	public Text killDeathRatio;

	public void EnablePlayerItem(PlayerInfo playerInfo)
	{
		if(playerInfo.team != PlayerExtension.Team.spectrator)
		{
			// killSignId is used directly as an index into killSignList, while rankId is resolved
			// through CurrentRank.
			killSign.sprite = DataManager.instance.objectManager.GetSprite(TypeOfList.KillSign, killSignData.killSignList [playerInfo.killSignId].id+string.Empty);
			name.text = string.Empty+playerInfo.name;
			if(playerInfo.isAlive)
			{
				name.color = Color.white;
			}
			else
			{
				name.color = Color.red;
			}
			rank.sprite = rankListData.CurrentRank(playerInfo.rankId).image;
			score.text = string.Empty + playerInfo.score;
			kills.text = string.Empty+playerInfo.kills;
			deaths.text = string.Empty + playerInfo.deaths;
			// With no deaths, the ratio shows the kill count, or 0 if there are no kills.
			// Otherwise integer division truncates: 7 kills and 3 deaths show 2.
			if(playerInfo.deaths <=0 && playerInfo.kills <=0)
			{
				killDeathRatio.text = "0";
			}
			else if(playerInfo.deaths <=0 && playerInfo.kills > 0)
			{
				killDeathRatio.text = string.Empty + playerInfo.kills;
			}
			else
			{
				int ratio = playerInfo.kills/playerInfo.deaths;
				killDeathRatio.text = string.Empty + ratio;
			}
		}
		else
		{
			name.text = string.Empty+playerInfo.name;
		}
		gameObject.SetActive (true);
	}

	public void DisablePlayerItem()
	{
		name.text = string.Empty;
		score.text = string.Empty;
		kills.text = string.Empty;
		deaths.text = string.Empty;
		killDeathRatio.text = string.Empty;
		gameObject.SetActive (false);
	}
}
