/*
 * Defines an achievement entry whose progress is pulled from the player's stats on demand.
 * SetCurrentValue is the entry point. It dispatches on the category to a helper that picks one
 * counter by achievement type, taken either from per-gun or per-grenade data on DataManager or
 * from the PlayerProfile, stores it in currentValue and sets IsCompleted when it reaches
 * targetValue. Game-mode achievements branch a second time on gameMode. The mode helpers need a
 * profile injected with SetPlayerProfile first, while the player helper falls back to
 * DataManager's profile when none was set.
 */
using System;
using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI;
using UnityEngine;
using UnityEngine.UI;


namespace Mirinia.Smokehead.Stats
{
    /// <summary>
    /// Serializable per-achievement record holding only the id, the progress value and whether the
    /// reward was claimed.
    /// </summary>
    [Serializable]
    public class AchivementServerData
    {
        public string id;
        public int currentValue;
        public bool isClaimed;
    }
    /// <summary>
    /// One achievement definition plus its live progress; Unity serializes the private
    /// SerializeField fields with the containing asset, while playerProfile is only set at runtime.
    /// </summary>
    [Serializable]
    public class Achivement
    {
        const string ImagePath = "Sprites/Achievements/";
        [SerializeField] private string id;
        [SerializeField] private string achivementName;
        [SerializeField] private string info;
        [SerializeField] private string baseAchiIcon;
        [SerializeField] private string fillAchiIcon;
        /// <summary>
        /// Completion threshold: a helper that reaches its check marks the achievement complete
        /// when currentValue is at least this value, so a target of 0 completes on the first read.
        /// </summary>
        [SerializeField] private int targetValue;
        /// <summary>
        /// Cached progress; the helpers overwrite it from the stats source, and it keeps its old
        /// value when the achievement type has no matching case.
        /// </summary>
        [SerializeField] private int currentValue;
        [SerializeField] private bool isCompleted;
        /// <summary>
        /// Not touched by the progress code; AchivementsListScriptable.SetPlayerProfileInAchivement
        /// resets it to false for every entry.
        /// </summary>
        [SerializeField] private bool isClaimed;

        [SerializeField] private int rewardPoint;
        [SerializeField] private RewardType rewardType;

        [SerializeField] AchivementTypeCategory achivementTypeCategory;
        [SerializeField] private AchivementType achivementType;
        /// <summary>
        /// Key for the per-gun or per-grenade data looked up by the Weapon and Grenade categories.
        /// </summary>
        [SerializeField] private string gunID;
        [SerializeField] private GameMode gameMode;
        /// <summary>
        /// Stats source for the game-mode and player helpers; injected through SetPlayerProfile
        /// rather than serialized.
        /// </summary>
        private PlayerProfile playerProfile;

        /// <summary>
        /// Must be called before SetCurrentValue for game-mode achievements, because their helpers
        /// dereference playerProfile directly.
        /// </summary>
        public void SetPlayerProfile(PlayerProfile playerProfile)
        {
            this.playerProfile = playerProfile;
        }
        public PlayerProfile GetPlayerProfile()
        {
            return playerProfile;
        }

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string GunID
        {
            get
            {
                return gunID;
            }
            set
            {
                gunID = value;
            }
        }
        public GameMode GameMode
        {
            get
            {
                return gameMode;
            }
            set
            {
                gameMode = value;
            }
        }

        public string AchivementName
        {
            get
            {
                return achivementName;
            }
            set
            {
                achivementName = value;
            }
        }

        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }

        public string BaseAchiIcon
        {
            get
            {
                return baseAchiIcon;
            }
            set
            {
                baseAchiIcon = value;
            }
        }

        public string FillAchiIcon
        {
            get
            {
                return fillAchiIcon;
            }
            set
            {
                fillAchiIcon = value;
            }
        }

        public int TargetValue
        {
            get
            {
                return targetValue;
            }
            set
            {
                targetValue = value;
            }
        }
        public int CurrentValue
        {
            get
            {
                return currentValue;
            }
            set
            {
                currentValue = value;
            }
        }

        public bool IsCompleted
        {
            get
            {
                return isCompleted;
            }
            set
            {
                isCompleted = value;
            }
        }

        public bool IsClaimed
        {
            get
            {
                return isClaimed;
            }
            set
            {
                isClaimed = value;
            }
        }
        public int RewardPoint
        {
            get
            {
                return rewardPoint;
            }
            set
            {
                rewardPoint = value;
            }
        }

        public RewardType RewardType
        {
            get
            {
                return rewardType;
            }
            set
            {
                rewardType = value;
            }
        }
        public AchivementTypeCategory AchivementTypeCategory
        {
            get
            {
                return achivementTypeCategory;
            }
            set
            {
                achivementTypeCategory = value;
            }
        }
        public AchivementType AchivementType
        {
            get
            {
                return achivementType;
            }
            set
            {
                achivementType = value;
            }
        }

        /// <summary>
        /// Reads progress rather than taking a value from the caller: each of the four listed
        /// categories returns straight from its helper, which also updates currentValue and
        /// IsCompleted.
        /// </summary>
        public int SetCurrentValue()
        {
            switch (achivementTypeCategory)
            {
                case AchivementTypeCategory.Weapon:
                    return GetCurrentValueForWeapone();
                case AchivementTypeCategory.GameMode:
                    return GetCurrentValueForGameMode();
                case AchivementTypeCategory.Player:
                    return GetCurrentValueForPlayer();
                case AchivementTypeCategory.Grenade:
                    return GetCurrentValueForGrenade();
            }
            // Reached only for a category not listed above: the stored currentValue is returned
            // unchanged, and completion can only be switched on here, never back off.
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            return currentValue;
        }
        /// <summary>
        /// Reads the grenade kill count from the player data keyed by gunID. Example: targetValue
        /// 50 with totalKill 50 sets IsCompleted and returns 50; totalKill 49 clears it and returns
        /// 49.
        /// </summary>
        int GetCurrentValueForGrenade()
        {
            GrenadeServerData grenadeServerData = DataManager.instance.playerData.GetGrenadeData(gunID);
            // With no record for this id the method returns 0 without touching currentValue or
            // IsCompleted.
            if (grenadeServerData == null)
            {
                return 0;
            }
            // Only TotalKills has a grenade source; any other type keeps the previous currentValue
            // but still rechecks completion against it.
            switch (achivementType)
            {
                case AchivementType.TotalKills:
                    currentValue = grenadeServerData.totalKill;
                    break;
            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }
        /// <summary>
        /// Same shape as the grenade helper, but picks one of five per-gun counters by achievement
        /// type.
        /// </summary>
        int GetCurrentValueForWeapone()
        {
            GunServerData gunServerData = DataManager.instance.playerData.GetGunServerData(gunID);
            if (gunServerData == null)
            {
                // A missing gun record yields 0 while the stored progress and completion flag stay
                // unchanged, so the return value and CurrentValue can differ.
                return 0;
            }
            switch (achivementType)
            {
                case AchivementType.DoubleKills:
                    currentValue = gunServerData.doubleKill;
                    break;
                case AchivementType.HeadShots:
                    currentValue = gunServerData.headShot;
                    break;
                case AchivementType.LongShots:
                    currentValue = gunServerData.longShot;
                    break;
                case AchivementType.TotalKills:
                    currentValue = gunServerData.totalKill;
                    break;
                case AchivementType.TripleKills:
                    currentValue = gunServerData.tripleKill;
                    break;
            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }

        /// <summary>
        /// Each of the three listed modes returns from its own helper; any other mode only rechecks
        /// the stored value against targetValue.
        /// </summary>
        int GetCurrentValueForGameMode()
        {
            switch(gameMode)
            {
                case GameMode.DeathMatch:
                    return GetDeathMatchValue();
                case GameMode.TeamElimation:
                    return GetTeamEliminationValue();
                case GameMode.FlagMatch:
                    return GetFlagMatchValue();
            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }

        /// <summary>
        /// Reads death match wins, matches played or time played from playerProfile, which must
        /// already be set; this path has no DataManager fallback.
        /// </summary>
        int GetDeathMatchValue()
        {
            switch (achivementType)
            {
                case AchivementType.MatchWon:
                    currentValue = playerProfile.TotalDeathMatchWon;
                    break;
                case AchivementType.TotalMatchPlayed:
                    currentValue = playerProfile.TotalDeathMatchPlayed;
                    break;
                case AchivementType.TotalTimePlayed:
                    // If the time total carries a fraction, the int cast drops it: 125.9 counts as
                    // 125, so a target of 126 is not yet met.
                    currentValue = (int)playerProfile.TotalTimeDeathMatchPlayed;
                    break;

            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }
        /// <summary>
        /// Team elimination counterpart of GetDeathMatchValue, reading the team match totals from
        /// playerProfile.
        /// </summary>
        int GetTeamEliminationValue()
        {
            switch (achivementType)
            {
                case AchivementType.MatchWon:
                    currentValue = playerProfile.TotalTeamMatchWon;
                    break;
                case AchivementType.TotalMatchPlayed:
                    currentValue = playerProfile.TotalTeamMatchPlayed;
                    break;
                case AchivementType.TotalTimePlayed:
                    currentValue = (int)playerProfile.TotalTimeTeamMatchPlayed;
                    break;

            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }
        /// <summary>
        /// Flag match counterpart; its played count and time come from the profile's Intel-named
        /// totals.
        /// </summary>
        int GetFlagMatchValue()
        {
            switch (achivementType)
            {
                case AchivementType.MatchWon:
                    currentValue = playerProfile.TotalFlagMatchWon;
                    break;
                case AchivementType.TotalMatchPlayed:
                    currentValue = playerProfile.TotaIntelMatchPlayed;
                    break;
                case AchivementType.TotalTimePlayed:
                    currentValue = (int)playerProfile.TotalTimeIntelMatchPlayed;
                    break;

            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;

        }
        /// <summary>
        /// Covers profile-wide counters, with one profile value chosen per achievement type;
        /// unmatched types keep the stored progress.
        /// </summary>
        int GetCurrentValueForPlayer()
        {
            // Falls back to DataManager's profile when none was injected and keeps it in the
            // field, so later game-mode reads on this entry use it too.
            if(playerProfile == null)
            {
                playerProfile = DataManager.instance.playerProfile;
            }
            switch (achivementType)
            {
                case AchivementType.HeadShots:
                    currentValue = playerProfile.TotalHeadShots;
                    break;
                case AchivementType.DoubleKills:
                    currentValue = playerProfile.DoubleKills;
                    break;
                case AchivementType.TripleKills:
                    currentValue = playerProfile.TripleKills;
                    break;
                case AchivementType.RangeKills:
                    currentValue = playerProfile.RageKills;
                    break;
                case AchivementType.TotalKills:
                    currentValue = playerProfile.TotalKills;
                    break;
                case AchivementType.Death:
                    currentValue = playerProfile.TotalDeath;
                    break;
                case AchivementType.SucideKills:
                    currentValue = playerProfile.SucideKills;
                    break;
                case AchivementType.MatchWon:
                    currentValue = playerProfile.TotalMatchWon;
                    break;
                case AchivementType.Experiance:
                    currentValue = playerProfile.TotalExperiance;
                    break;
                case AchivementType.Score:
                    currentValue = playerProfile.TotalScore;
                    break;
                case AchivementType.TimeGamePlayed:
                    currentValue = (int)playerProfile.TotalGamePlayTime;
                    break;
                case AchivementType.AssistPoint:
                    currentValue = playerProfile.AssistPoint;
                    break;
                case AchivementType.FlagCptured:
                    currentValue = playerProfile.TotalIntelCpatured;
                    break;
                case AchivementType.NearDeathKill:
                    currentValue = playerProfile.NearDeathKill;
                    break;
                case AchivementType.QuadKill:
                    currentValue = playerProfile.QuadKill;
                    break;
                case AchivementType.GrenadeKill:
                    currentValue = playerProfile.GrenadeKill;
                    break;
                case AchivementType.KnifeKill:
                    currentValue = playerProfile.KnifeKill;
                    break;
                case AchivementType.TotalTeamWin:
                    currentValue = playerProfile.TotalFlagMatchWon;
                    break;
            }
            if (currentValue >= targetValue)
            {
                IsCompleted = true;
            }
            else
            {
                IsCompleted = false;
            }
            return currentValue;
        }
    }
}
