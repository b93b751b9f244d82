/*
 * Byte-backed load-balancing enums for join mode, matchmaking mode, property scope and event
 * receivers.
 */
using System;

namespace ExitGames.Client.Photon
{
	public enum JoinMode : byte
	{
		Default = 0,
		CreateIfNotExists = 1,
		JoinOrRejoin = 2,
		RejoinOnly = 3
	}

	public enum MatchmakingMode : byte
	{
		FillRoom = 0,
		SerialMatching = 1,
		RandomMatching = 2
	}

	[Flags]
	public enum PropertyTypeFlag : byte
	{
		None = 0,
		Game = 1,
		Actor = 2,
		/// <summary>
		/// GameAndActor is Game | Actor, value 3, so HasFlag matches both.
		/// </summary>
		GameAndActor = Game | Actor
	}

	public enum ReceiverGroup : byte
	{
		Others = 0,
		All = 1,
		MasterClient = 2
	}
}
