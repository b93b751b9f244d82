namespace Mirinia.Smokehead.Weapon
{
    /// <summary>
    /// The grenade the full body holds (the loadout's fourth slot); it carries only the throw sound
    /// of FullBodyWeapon.
    /// </summary>
    public class FullBodyGrenade : FullBodyWeapon
    {
    }
}
