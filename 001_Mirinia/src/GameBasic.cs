/*
 * Provides a base component with four empty virtual hooks, for Photon player join, player leave,
 * player property changes and room property changes, for subclasses to override.
 */
using ExitGames.Client.Photon;
using Photon;
using UnityEngine;

public class GameBasic : MonoBehaviour
{

	public virtual void OnPlayerConnectedInGame(PhotonPlayer newPlayer)
	{
	}

	public virtual void OnPlayerDisconnectedFromGame(PhotonPlayer otherPlayer)
	{
	}

	public virtual void OnPlayerPropertiesChangedInGame(object[] playerAndUpdatedProps)
	{
	}

	public virtual void OnCustomRoomPropertiesChanged(Hashtable propertiesThatChanged)
	{
	}
}
