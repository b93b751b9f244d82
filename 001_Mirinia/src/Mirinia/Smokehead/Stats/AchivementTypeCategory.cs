/*
 * Groups achievements by what they concern: weapons, game modes, the player or grenades.
 */
namespace Mirinia.Smokehead.Stats
{
    public enum AchivementTypeCategory
    {
        Weapon,
        GameMode,
        Player,
        Grenade
    }
}
