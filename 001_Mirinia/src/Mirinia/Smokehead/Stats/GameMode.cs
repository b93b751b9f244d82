/*
 * The three match modes a game can be played in.
 */
namespace Mirinia.Smokehead.Stats
{
    public enum GameMode
    {
        DeathMatch,
        TeamElimation,
        FlagMatch
    }
}
