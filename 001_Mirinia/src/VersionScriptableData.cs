using UnityEngine;

/// <summary>
/// The version number of each catalogue the game server serves; a catalogue is downloaded again
/// when its number differs from the one kept here.
/// </summary>
public class VersionScriptableData : ScriptableObject
{
    public int store_bullet_version;
    public int store_grenade_version;
    public int store_gun_version;
    public int store_knife_version;
    public int store_scope_version;
    public int store_silencer_version;
    public int store_tactical_version;
    public int store_texture_version;
    public int store_jacket_data;
    public int store_mask_data;
    public int store_character_data;
    public int achievement_version;
    public int gold_version;
    public int cash_version;
    public int energy_version;
    public int bundles;
}
