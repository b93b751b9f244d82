/*
 * Fills a deathmatch scoreboard from GameManager.playerInfoPerTeam. On enable and on each
 * UpdatePausePlayersList call, it first blanks every player and spectator bar. It then sorts the
 * team-none list and writes player i into bar i. It shows the spectator section only when a
 * spectator entry exists. Both entry points run the same steps, so a change to one belongs in the
 * other.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Data;
using System.Collections.Generic;
using Mirinia.Smokehead;

/// <summary>
/// Deathmatch scoreboard: every player of the death match (team none) sorted into fixed bars, plus a separate
/// spectator section.
/// </summary>
public class DeathMatchPlayerList : PlayerListBase
{
	[SerializeField]
	public List<PlayerItemBar> currentPlayers;
	[SerializeField]
	public List<PlayerItemBar> currentSpectrators;
	List<PlayerInfo> deathMatchPlayers;
	List<PlayerInfo> spectrators;
	public GameObject spectrator;
	void OnEnable()
	{
		DisableAllPlayerItems ();
		spectrator.SetActive (false);
		DisableAllSpectratorItems ();
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.none, out deathMatchPlayers))
		{
			// Sort reorders in place the list held by GameManager, so the shared list's order
			// changes too. The order comes from PlayerInfo's default comparison.
			deathMatchPlayers.Sort();
			EnableRequiredPlayerItems(deathMatchPlayers);
		}
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.spectrator, out spectrators))
		{
			EnableRequiredSpectratorItems(spectrators);
			spectrator.SetActive (true);
		}
		else
		{
			spectrator.SetActive (false);
		}
	}

	public override void UpdatePausePlayersList ()
	{
		DisableAllPlayerItems ();
		spectrator.SetActive (false);
		DisableAllSpectratorItems ();
		
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.none, out deathMatchPlayers))
		{
			deathMatchPlayers.Sort();
			EnableRequiredPlayerItems(deathMatchPlayers);
		}
		if(GameManager.playerInfoPerTeam.TryGetValue(PlayerExtension.Team.spectrator, out spectrators))
		{
			EnableRequiredSpectratorItems(spectrators);
			spectrator.SetActive (true);
		}
		else
		{
			spectrator.SetActive (false);
		}
	}

	void DisableAllPlayerItems()
	{
		for (int i = 0; i < currentPlayers.Count; i++) {
			currentPlayers[i].DisablePlayerItem();
		}
	}

	void EnableRequiredPlayerItems(List<PlayerInfo> deathMatchPlayers)
	{
		// Bar i gets player i, so currentPlayers needs at least as many bars as there are players.
		// Bars past the player count stay disabled from the earlier clearing pass.
		for (int i = 0; i < deathMatchPlayers.Count; i++) {
			currentPlayers[i].EnablePlayerItem(deathMatchPlayers[i]);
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
