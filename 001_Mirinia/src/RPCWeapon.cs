/// <summary>
/// Value type describing one weapon by its resource paths, its category and type stored as ints,
/// and flags for whether a scope, tactical device and silencer are available.
/// </summary>
public struct RPCWeapon
{
    public string WeaponPath { get; set; }
    public int WeaponCategory { get; set; }
    public int WeaponType { get; set; }

    public string WeaponTexturePath { get; set; }
    public string ScopePath { get; set; }
    public string TacticalPath { get; set; }
    public string SilencerPath { get; set; }

    public bool IsScopeAvailable { get; set; }
    public bool IsTacticalAvailable { get; set; }
    public bool IsSilencerAvailable { get; set; }
}
