/*
 * Holds the local player's saved state as a Unity asset: equipped weapon, character, mask and
 * jacket IDs, purchased item ID lists, completed achievements, grenade records and account flags.
 * Each equipped item is kept both as an ID string and as a scriptable reference looked up through
 * DataManager.instance. The ID setters resolve the reference at once, while CurrentCharacter,
 * CurrentMask and CurrentJacket resolve it lazily when it is null. SetCurrentData must run after
 * CurrentWeaponIDList is filled, because it builds the weapon array from those IDs. The purchase
 * lookups are linear scans that return the first match.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

using Mirinia.Smokehead.Store;

using ExitGames.Client.Photon;

using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    public class PlayerData : ScriptableObject
    {
        [SerializeField]
        private bool isRegistered = false;
        public string id;
        public PlayerSettings playerSettings;
        [SerializeField]
        private PlayerProfile playerProfile;
        /// <summary>
        /// Resolved weapons, indexed by WeaponType cast to int in step with currentWeaponIDList.
        /// Only SetCurrentData rebuilds this array.
        /// </summary>
        [SerializeField]
        private Mirinia.Smokehead.Store.Scriptable.Weapon.BaseWeaponScriptableData[] currentWeaponList;
        [SerializeField]
        private string[] currentWeaponIDList;
        /// <summary>
        /// Cached lookup of currentCharacterID. The CurrentCharacterID setter keeps it in step, and
        /// CurrentCharacter fills it on demand when it is null.
        /// </summary>
        [SerializeField]
        private Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData currentCharacter;
        [SerializeField]
        private string currentCharacterID;
        [SerializeField]
        private Mirinia.Smokehead.Store.Scriptable.MaskScriptableData currentMask;
        [SerializeField]
        private string currentMaskID;
        [SerializeField]
        private string currentJacketID;
        [SerializeField]
        private Mirinia.Smokehead.Store.Scriptable.JacketScriptableData currentJacket;

        //Purchased Items
        public System.Collections.Generic.List<Mirinia.Smokehead.Store.Scriptable.Weapon.GunServerData> purchasedGunList;
        public System.Collections.Generic.List<string> purchasedGrenadeList;
        public System.Collections.Generic.List<string> purchasedSilencerIDList;
        public System.Collections.Generic.List<string> purchasedScopeIDList;
        public System.Collections.Generic.List<string> purchasedBulletIDList;
        public System.Collections.Generic.List<string> purchasedTextureIDList;
        public System.Collections.Generic.List<string> purchasedTacDeviceIDList;
        public System.Collections.Generic.List<string> purchasedCharacterIDList;
        public System.Collections.Generic.List<string> purchasedMaskIDList;
        public System.Collections.Generic.List<string> purchasedJacketIDList;
        public System.Collections.Generic.List<string> purchasedBundleIDList;

        //Achivement
        public System.Collections.Generic.List<string> completedAchivement;

        //Grenades tracking
        public System.Collections.Generic.List<Mirinia.Smokehead.Store.Scriptable.Weapon.GrenadeServerData> grenadeData;

        [SerializeField]
        private int version;
        /// <summary>
        /// New assets start as guest accounts until IsGuestUser is set to false.
        /// </summary>
        [SerializeField]
        private bool isGuest = true;

        public PlayerProfile PlayerProfile() => playerProfile;

        /// <summary>
        /// Replaces the array with a new four-slot one on each call, so earlier references are
        /// dropped. Rifle and pistol slots use the gun lookup, while knife and grenade each use
        /// their own DataManager lookup. The ID array must hold an entry at every WeaponType index
        /// used here, or the indexing throws.
        /// </summary>
        public void SetCurrentData()
        {
            currentWeaponList = new Mirinia.Smokehead.Store.Scriptable.Weapon.BaseWeaponScriptableData[4];
            currentWeaponList[(int)WeaponType.RIFLES] = DataManager.instance.GetGun(currentWeaponIDList[(int)WeaponType.RIFLES]);
            currentWeaponList[(int)WeaponType.PISTOLS] = DataManager.instance.GetGun(currentWeaponIDList[(int)WeaponType.PISTOLS]);
            currentWeaponList[(int)WeaponType.KNIFE] = DataManager.instance.GetKnife(currentWeaponIDList[(int)WeaponType.KNIFE]);
            currentWeaponList[(int)WeaponType.GRENADE] = DataManager.instance.GetGrenade(currentWeaponIDList[(int)WeaponType.GRENADE]);
        }

        public Mirinia.Smokehead.Store.Scriptable.Weapon.BaseWeaponScriptableData[] CurrentWeaponList() => currentWeaponList;

        public string[] CurrentWeaponIDList
        {
            get => currentWeaponIDList;
            set => currentWeaponIDList = value;
        }

        public string CurrentMaskID
        {
            get => currentMaskID;
            // Resolving in the setter keeps currentMask matched to the new ID. The null check in
            // CurrentMask alone would go on serving the old mask, because that reference is no
            // longer null. The jacket and character setters follow the same pattern.
            set
            {
                currentMaskID = value;
                currentMask = DataManager.instance.GetMask(currentMaskID);
            }
        }

        public string CurrentJacketID
        {
            get => currentJacketID;
            set
            {
                currentJacketID = value;
                currentJacket = DataManager.instance.GetJacket(currentJacketID);
            }
        }

        public string CurrentCharacterID
        {
            get => currentCharacterID;
            set
            {
                currentCharacterID = value;
                currentCharacter = DataManager.instance.GetCharacter(currentCharacterID);
            }
        }

        /// <summary>
        /// Resolves from currentCharacterID only when no reference is cached, for example after the
        /// asset loads with just the ID set. A cached reference is returned without being checked
        /// against the ID.
        /// </summary>
        public Mirinia.Smokehead.Store.Scriptable.CharacterScriptableData CurrentCharacter()
        {
            if (currentCharacter == null)
            {
                currentCharacter = DataManager.instance.GetCharacter(currentCharacterID);
            }
            return currentCharacter;
        }

        public Mirinia.Smokehead.Store.Scriptable.MaskScriptableData CurrentMask()
        {
            if (currentMask == null)
            {
                currentMask = DataManager.instance.GetMask(currentMaskID);
            }
            return currentMask;
        }

        public Mirinia.Smokehead.Store.Scriptable.JacketScriptableData CurrentJacket()
        {
            if (currentJacket == null)
            {
                currentJacket = DataManager.instance.GetJacket(currentJacketID);
            }
            return currentJacket;
        }

        /// <summary>
        /// Character health only; ArmourHealth adds the jacket and mask on top.
        /// </summary>
        public int BaseHealth() => CurrentCharacter().Health;

        /// <summary>
        /// Sum of the Health of the three equipped items, each resolved on demand. For example,
        /// character 100, jacket 25 and mask 15 give 140.
        /// </summary>
        public int ArmourHealth() => CurrentCharacter().Health + CurrentJacket().Health + CurrentMask().Health;

        public bool IsRegistered
        {
            get => isRegistered;
            set => isRegistered = value;
        }

        public bool IsGuestUser
        {
            get => isGuest;
            set => isGuest = value;
        }

        /// <summary>
        /// Returns the first purchased gun whose gunID equals id, or null when that gun is not in
        /// the list.
        /// </summary>
        public Mirinia.Smokehead.Store.Scriptable.Weapon.GunServerData GetGunServerData(string id)
        {
            for (int i = 0; i < purchasedGunList.Count; i++)
            {
                if (id == purchasedGunList[i].gunID)
                {
                    return purchasedGunList[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Overwrites every entry with a matching gunID. A gun not already in purchasedGunList is
        /// not added, and null input is ignored.
        /// </summary>
        public void SetGunServerData(Mirinia.Smokehead.Store.Scriptable.Weapon.GunServerData gun)
        {
            if (gun == null)
            {
                return;
            }
            for (int i = 0; i < purchasedGunList.Count; i++)
            {
                if (gun.gunID == purchasedGunList[i].gunID)
                {
                    purchasedGunList[i] = gun;
                }
            }
        }

        public int Version
        {
            get => version;
            set => version = value;
        }

        /// <summary>
        /// Exact string match against purchasedBundleIDList; an empty list gives false.
        /// </summary>
        public bool IsBundleItemPurchased(string itemId)
        {
            for (int i = 0; i < purchasedBundleIDList.Count; i++)
            {
                if (purchasedBundleIDList[i] == itemId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the stored achievement ID itself when it is present, and null otherwise, so a
        /// non-null result means the achievement is in completedAchivement.
        /// </summary>
        public string GetAchivementServerData(string id)
        {
            for (int i = 0; i < completedAchivement.Count; i++)
            {
                if (id == completedAchivement[i])
                {
                    return completedAchivement[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike the other lookups, this one tolerates a null grenadeData list by returning null.
        /// Otherwise it returns the first record whose id matches.
        /// </summary>
        public Mirinia.Smokehead.Store.Scriptable.Weapon.GrenadeServerData GetGrenadeData(string id)
        {
            if (grenadeData == null)
            {
                return null;
            }
            for (int i = 0; i < grenadeData.Count; i++)
            {
                if (id == grenadeData[i].id)
                {
                    return grenadeData[i];
                }
            }
            return null;
        }
    }
}
