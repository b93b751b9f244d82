/// <summary>
/// Value type grouping a player's weapon list, health, armor and grenade counts, damage-resistance
/// percentages by body part and for grenades and knives, and appearance choices stored as ints.
/// Being a struct, it is copied on assignment, but the RPCWeapon array inside is shared by
/// reference.
/// </summary>
public struct RPCPlayerData
{
    public RPCWeapon[] RPCWeapon { get; set; } // Weapons

    public int Health { get; set; } // Current Health
    public int ArmorHealth { get; set; } // Current Armor
    public int GrenadeCount { get; set; } // Current Grenade Count

    // Damage Resistance
    public float LegDamageResistancePercentage { get; set; }
    public float HandDamageResistancePercentage { get; set; }
    public float TorsoDamageResistancePercentage { get; set; }
    public float HeadDamageResistancePercentage { get; set; }
    public float GrenadeDamageResistancePercentage { get; set; }
    public float KnifeDamageResistancePercentage { get; set; }

    // Player Appearance
    public int CharacterType { get; set; }
    public int MaskType { get; set; }
    public int JacketType { get; set; }
}
