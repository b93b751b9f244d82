/*
 * Fills a team-match scoreboard from GameManager.playerInfoPerTeam, with good and bad sides, a
 * spectator section and both team scores from the multiplayer server. OnEnable and
 * UpdatePausePlayersList run identical steps. Each blanks every bar, fills each side's bars in
 * list order, shows the spectator section only when a spectator entry exists, and then writes the
 * scores. Unlike the deathmatch list, the team lists are shown unsorted.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Data;
using System.Collections.Generic;
using Mirinia.Smokehead;
using UnityEngine.UI;

public class TeamMatchPlayerList : PlayerListBase
{
	[SerializeField]
	public List<PlayerItemBar> goodTeamPlayers;
	[SerializeField]
	public List<PlayerItemBar> badTeamPlayers;
	[SerializeField]
	public List<PlayerItemBar> currentSpectrators;
	public GameObject spectrator;
	public Text goodTeamScore;
	public Text badTeamScore;

	void OnEnable()
	{
		DisableAllPlayerItems ();
		
		spectrator.SetActive (false);
		DisableAllSpectratorItems ();
		List<PlayerInfo> goodTeamPlayerInfos;
		// A team missing from the dictionary leaves its bars blank rather than failing.
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.good, out goodTeamPlayerInfos))
		{
			EnableRequiredGoodPlayerItems(goodTeamPlayerInfos);
		}

		List<PlayerInfo> badTeamPlayerInfos;
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.bad, out badTeamPlayerInfos))
		{
			EnableRequiredBadPlayerItems(badTeamPlayerInfos);
		}

		List<PlayerInfo> spectrators;
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.spectrator, out spectrators))
		{
			EnableRequiredSpectratorItems(spectrators);
			spectrator.SetActive (true);
		}
		else
		{
			spectrator.SetActive (false);
		}

		// Scores are written only here and in UpdatePausePlayersList, so the shown values stay
		// fixed until one of them runs again.
		goodTeamScore.text = string.Empty+GameManager.instance.multiPlayerServer.GoodTeamScore;
		badTeamScore.text = string.Empty+GameManager.instance.multiPlayerServer.BadTeamScore;
	}

	public override void UpdatePausePlayersList ()
	{
		DisableAllPlayerItems ();
		
		spectrator.SetActive (false);
		DisableAllSpectratorItems ();
		List<PlayerInfo> goodTeamPlayerInfos;
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.good, out goodTeamPlayerInfos))
		{
			EnableRequiredGoodPlayerItems(goodTeamPlayerInfos);
		}
		
		List<PlayerInfo> badTeamPlayerInfos;
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.bad, out badTeamPlayerInfos))
		{
			EnableRequiredBadPlayerItems(badTeamPlayerInfos);
		}
		
		List<PlayerInfo> spectrators;
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.spectrator, out spectrators))
		{
			EnableRequiredSpectratorItems(spectrators);
			spectrator.SetActive (true);
		}
		else
		{
			spectrator.SetActive (false);
		}
		
		goodTeamScore.text = string.Empty+GameManager.instance.multiPlayerServer.GoodTeamScore;
		badTeamScore.text = string.Empty+GameManager.instance.multiPlayerServer.BadTeamScore;
	}
	
	/// <summary>
	/// Spectator bars are cleared separately by DisableAllSpectratorItems, and both callers run
	/// that as well.
	/// </summary>
	void DisableAllPlayerItems()
	{
		for (int i = 0; i < goodTeamPlayers.Count; i++) {
			goodTeamPlayers[i].DisablePlayerItem();
		}
		for (int i = 0; i < badTeamPlayers.Count; i++) {
			badTeamPlayers[i].DisablePlayerItem();
		}
	}
	
	void EnableRequiredGoodPlayerItems(List<PlayerInfo> goodTeamPlayerInfos)
	{
		// Player i fills bar i, so goodTeamPlayers needs at least as many bars as the team has
		// players. Leftover bars stay blank from the earlier clear.
		for (int i = 0; i < goodTeamPlayerInfos.Count; i++) {
			goodTeamPlayers[i].EnablePlayerItem(goodTeamPlayerInfos[i]);
		}
	}

	void EnableRequiredBadPlayerItems(List<PlayerInfo> badTeamPlayerInfos)
	{
		for (int i = 0; i < badTeamPlayerInfos.Count; i++) {
			badTeamPlayers[i].EnablePlayerItem(badTeamPlayerInfos[i]);
		}
	}
	
	void DisableAllSpectratorItems()
	{
		for (int i = 0; i < currentSpectrators.Count; i++) {
			currentSpectrators[i].DisablePlayerItem();
		}
	}
	
	void EnableRequiredSpectratorItems(List<PlayerInfo> spectatePlayers)
	{
		for (int i = 0; i < spectatePlayers.Count; i++) {
			currentSpectrators[i].EnablePlayerItem(spectatePlayers[i]);
		}
	}
}
