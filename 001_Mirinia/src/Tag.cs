/*
 * Gathers string constants for Unity tags so that lookups such as FindGameObjectWithTag share one
 * spelling. The groups cover player and HUD objects, body parts, menu and model parents, and
 * surface materials.
 */
using UnityEngine;

public class  Tag{
	//All tags for play
	public const string MAIN_CAMERA = "MainCamera";
	public const string PLAYER = "Player";
	public const string FULL_BODY = "PlayerBody";
	public const string CROSSHAIR ="CrossHair";
	public const string AMMO_TEXT = "AmmoText";
	public const string HEALTH_TEXT = "HealthText";
	public const string ARMOR_HEALH_TEXT = "ArmorHealthText";
    public const string BLOOD_SPRITE = "BloodSprite";
    public const string CAMERA_PARENT = "CameraParent";
    #region BODYPARTS
    /// <summary>
    /// These body-part values must be set as tags on the matching scene objects for tag comparisons
    /// to find them.
    /// </summary>
    public const string HAND = "Hand";
    public const string HEAD = "Head";
    public const string TORSO = "Torso";
    public const string LEG = "Leg";
    #endregion

    /// <summary>
    /// EnergyManager finds its AudioSource through this tag and skips the spend sound if no object
    /// carries it.
    /// </summary>
    public const string CLICK_SOUND_MANAGER = "ClickSoundManager";
    public const string GUN_DETAILS = "GunDetails";
    public const string GRENADE_DETAILS = "GrenadeDetails";
    public const string CUSTOME_GUN_DETAILS = "CustomeGunDetails";
    public const string GUN_TATICLAS = "GunsTecticlas";
    public const string CHARACTER_MODAL_PARENT = "CharacterModalParent";
    public const string GRENADE_MODAL_PARENT = "GrenadeModalParent";
    public const string CHARACTER_DETAILS = "CharacterDetail";
    public const string CHARACTER_CUSTOMIZATION_DETAILS = "CharacterCustomizationDetail";
    public const string CHARACTER_OUTFIT = "CharacterOutfit";
    public const string UI_CHARACTER_MODAL = "UICharacterModal";
    public const string DIE_COLLIDER = "DieCollider";
    public const string SPECTATOR = "Spectator";
    public const string SPAWN_POINT = "SpawnPoint";
    public const string TOP_MENU = "TopMenu";

    /// <summary>
    /// Values are compared exactly, including case, so changing one here needs the same change in
    /// the project's tag list. FindGameObjectWithTag throws for a tag that is not defined.
    /// </summary>
    public const string CEMENT = "Cement";
    public const string METAL = "Metal";
    public const string WOOD = "Wood";
    public const string GLASS = "Glass";
    public const string TIN = "Tin";
    public const string CONTAINER = "Container";
    public const string VEHICLE = "Vehicle";
    public const string CARDBOARD = "CardBoard";
    public const string PIPE = "Pipe";
    public const string AC_DUCT = "ACDuct";
    public const string NET_FENCE = "NetFence";
    public const string PLASTIC = "Plastic";
    public const string POLYTHENE = "Polythene";
}
