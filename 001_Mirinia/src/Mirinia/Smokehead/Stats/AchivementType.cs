/*
 * Names the kinds of achievement and statistic counts, such as kills, headshots, matches won,
 * experience and score.
 */
namespace Mirinia.Smokehead.Stats
{
    public enum AchivementType
    {
        TotalKills,
        DoubleKills,
        HeadShots,
        LongShots,
        TripleKills,
        MatchWon,
        TotalMatchPlayed,
        TotalTimePlayed,
        RangeKills,
        Death,
        SucideKills,
        Experiance,
        Score,
        TimeGamePlayed,
        AssistPoint,
        FlagCptured,
        NearDeathKill,
        QuadKill,
        GrenadeKill,
        KnifeKill,
        TotalTeamWin
    }
}
