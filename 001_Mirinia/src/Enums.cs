/*
 * Shared enums for connection state, cloud regions, authentication, joining, lobbies, ownership,
 * logging and view synchronization.
 */
using System;

/// <summary>
/// Values are explicit and out of order: none is 4 and au is 5.
/// </summary>
public enum CloudRegionCode
{
	eu = 0,
	us = 1,
	asia = 2,
	jp = 3,
	au = 5,
	none = 4
}

[Flags]
public enum CloudRegionFlag
{
	eu = 1,
	us = 2,
	asia = 4,
	jp = 8,
	au = 16
}

public enum ConnectionState
{
	Disconnected,
	Connecting,
	Connected,
	Disconnecting,
	InitializingApplication
}

/// <summary>
/// Byte-backed; None takes byte.MaxValue, 255, well apart from the low codes.
/// </summary>
public enum CustomAuthenticationType : byte
{
	Custom = 0,
	Steam = 1,
	Facebook = 2,
	None = byte.MaxValue
}

internal enum JoinType
{
	CreateGame,
	JoinGame,
	JoinRandomGame,
	JoinOrCreateOnDemand
}

public enum LobbyType : byte
{
	Default = 0,
	SqlLobby = 2,
	AsyncRandomLobby = 3
}

public enum OnSerializeRigidBody
{
	OnlyVelocity,
	OnlyAngularVelocity,
	All
}

public enum OnSerializeTransform
{
	OnlyPosition,
	OnlyRotation,
	OnlyScale,
	PositionAndRotation,
	All
}

public enum OwnershipOption
{
	Fixed,
	Takeover,
	Request
}

public enum PhotonLogLevel
{
	ErrorsOnly,
	Informational,
	Full
}

public enum ServerConnection
{
	MasterServer,
	GameServer,
	NameServer
}

public enum ViewSynchronization
{
	Off,
	ReliableDeltaCompressed,
	Unreliable,
	UnreliableOnChange
}
