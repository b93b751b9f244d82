/*
 * Carries one flag event: team, message type, and player id (default -1).
 */
using Mirinia.Smokehead.GamePlayUI;
using UnityEngine;
using Random = UnityEngine.Random;

public class FlagMessages
{
    public PlayerExtension.Team flagTeam;
    public FlagMessageType type;
    public int playerId = -1;
}
