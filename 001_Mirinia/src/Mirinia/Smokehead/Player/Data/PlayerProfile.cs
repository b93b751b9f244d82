/*
 * Holds a player's identity, currencies, rank and lifetime match statistics as a Unity asset.
 * Currencies, ranks and most combat counters are stored as ObscuredInt from the CodeStage
 * AntiCheat library, which keeps the value obscured in memory. The int properties convert
 * implicitly on every get and set. Most members pass values straight through. KillDeathRatio,
 * FavoriteTeam, TotalGamePlayTime, TotalMatchWon and TotalMatchPlayed instead compute their values
 * from the stored fields on each read.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    [Serializable]
    public class PlayerProfile : ScriptableObject
    {
        public string itemName;
        [SerializeField] string playerName;
        [SerializeField] string playerFBFirstName;
        [SerializeField] string playerFBLastName;
        [SerializeField] string playerFBID;
        [SerializeField] string playerId;
        [SerializeField] ObscuredInt cash = 0;
        [SerializeField] ObscuredInt gold = 0;

        [SerializeField] Country country;
        [SerializeField] Team favoriteTeam;
        [SerializeField] Title title;
        [SerializeField] int killSignID;

        /// <summary>
        /// These are auto-properties with no serialized backing field, so Unity does not save the
        /// counts with the asset. Their only consumer in this class is FavoriteTeam.
        /// </summary>
        public int protectorSelectionCount { get; set; }
        public int predatorSelectionCount { get; set; }

        [SerializeField] 
        ObscuredInt previousRank;
        [SerializeField] ObscuredInt currentRank;
        [SerializeField] ObscuredInt totalExperiance;
        [SerializeField] ObscuredInt totalScore; 
        [SerializeField] ObscuredInt assistPoint;
        [SerializeField] ObscuredInt totalHeadShots;
        [SerializeField] ObscuredInt totalKills;
        [SerializeField] ObscuredInt doubleKills;
        [SerializeField] ObscuredInt tripleKills;
        [SerializeField] ObscuredInt rageKills;
        [SerializeField] ObscuredInt sucideKills;
        [SerializeField] ObscuredInt totalDeath; 
        [SerializeField] ObscuredInt killAccuracy;
        [SerializeField] ObscuredInt quadKill; 
        [SerializeField] ObscuredInt nearDeathKill; 
        [SerializeField] ObscuredInt grenadeKill; 
        [SerializeField] ObscuredInt knifeKill; 
        [SerializeField] ObscuredInt sonarSpot; 
        [SerializeField] int totalAmmoUsed;
        [SerializeField] int totalCreditSpend;
        [SerializeField] int totalDeathMatchWon = 0;
        [SerializeField] int totalDeathMatchPlayed = 0;
        [SerializeField] float totalTimeDeathMatchPlayed = 0.0f;
        [SerializeField] int totalTeamMatchWon = 0;
        [SerializeField] int totalTeamMatchPlayed = 0;
        [SerializeField] float totalTimeTeamMatchPlayed = 0.0f;
        [SerializeField] int totalIntelMatchWon = 0;
        [SerializeField] int totaIntelMatchPlayed = 0;
        [SerializeField] int totalIntelCpatured = 0;
        [SerializeField] float totalTimeIntelMatchPlayed = 0.0f;

        public bool isCheating = false;

        [SerializeField] double lastServerTime;

        //Progression System
        [SerializeField] string experianceLevelImgPath;

        /// <summary>
        /// Public, so Unity still serializes it even though it is hidden from the inspector.
        /// </summary>
        [HideInInspector]
        public string saveTag = "PlayerProfile";

        public string PlayerName
        {
            get => playerName;
            set => playerName = value;
        }

        public string PlayerFBFirstName
        {
            get => playerFBFirstName;
            set => playerFBFirstName = value;
        }

        public string PlayerFBLastName
        {
            get => playerFBLastName;
            set => playerFBLastName = value;
        }

        public string PlayerId
        {
            get => playerId;
            set => playerId = value;
        }

        public string PlayerFBID
        {
            get => playerFBID;
            set => playerFBID = value;
        }

        public int Cash
        {
            get => cash;
            set => cash = value;
        }

        public int Gold
        {
            get => gold;
            set => gold = value;
        }

        public Country Country
        {
            get => country;
            set => country = value;
        }

        /// <summary>
        /// Computed from the two selection counts on each read. Predator wins only when its count
        /// is strictly greater, so a tie such as 4 and 4, or 0 and 0, gives Protector.
        /// </summary>
        public string FavoriteTeam
        {
            get
            {
                if (predatorSelectionCount > protectorSelectionCount)
                    return "Predator";
                return "Protector";
            }
        }

        public Title Title
        {
            get => title;
            set => title = value;
        }

        public int KillSignID
        {
            get => killSignID;
            set => killSignID = value;
        }

        /// <summary>
        /// CurrentRank and PreviousRank are independent: setting one does not copy the old value
        /// into the other, so callers must update both.
        /// </summary>
        public int CurrentRank
        {
            get => currentRank;
            set => currentRank = value;
        }

        public int PreviousRank
        {
            get => previousRank;
            set => previousRank = value;
        } 

        public int TotalExperiance
        {
            get => totalScore;
            set => totalScore = value;
        }

        public int TotalScore
        {
            get => totalScore;
            set => totalScore = value;
        }

        public int AssistPoint
        {
            get => assistPoint;
            set => assistPoint = value;
        }

        public int TotalHeadShots
        {
            get => totalHeadShots;
            set => totalHeadShots = value;
        }
        public int TotalKills
        {
            get => totalKills;
            set => totalKills = value;
        }

        public int DoubleKills
        {
            get => doubleKills;
            set => doubleKills = value;
        }

        public int TripleKills
        {
            get => tripleKills;
            set => tripleKills = value;
        }

        public int RageKills
        {
            get => rageKills;
            set => rageKills = value;
        }

        public int SucideKills
        {
            get => sucideKills;
            set => sucideKills = value;
        }

        /// <summary>
        /// Divisor used by KillDeathRatio.
        /// </summary>
        public int TotalDeath
        {
            get => totalDeath;
            set => totalDeath = value;
        }

        public string KillDeathRatio
        {
            get
            {
                // Both ObscuredInt fields are cast to int and then divided as floats. For example,
                // 7 kills over 2 deaths gives 3.5, which is returned as "3.50".
                float temp = (int)totalKills / (float)((int)totalDeath);

                // Only 0 kills over 0 deaths gives NaN, shown as "0". Kills over zero deaths show
                // the kills, as if over one death.
                if (temp.ToString("0.00").Equals("NaN"))
                {
                    // Returns "0" with no decimals, unlike the "0.00" format of the other
                    // branches.
                    return string.Empty + 0;
                }
                if (float.IsInfinity(temp))
                {
                    // For example, 5 kills and 0 deaths gives "5.00".
                    return ((int)totalKills).ToString("0.00");
                }
                return temp.ToString("0.00");
            }
        }

        public int KillAccuracy
        {
            get => killAccuracy;
            set => killAccuracy = value;
        }

        public int QuadKill
        {
            get => quadKill;
            set => quadKill = value;
        }

        public int NearDeathKill
        {
            get => nearDeathKill;
            set => nearDeathKill = value;
        }

        public int GrenadeKill
        {
            get => grenadeKill;
            set => grenadeKill = value;
        }

        public int KnifeKill
        {
            get => knifeKill;
            set => knifeKill = value;
        }

        public int SonarSpot
        {
            get => sonarSpot;
            set => sonarSpot = value;
        }

        /// <summary>
        /// Sum of the three per-mode play time totals, for example 120.5 + 300 + 60 gives 480.5.
        /// </summary>
        public float TotalGamePlayTime
        {
            get => (TotalTimeDeathMatchPlayed + TotalTimeTeamMatchPlayed + TotalTimeIntelMatchPlayed);
        }

        public int TotalAmmoUsed
        {
            get => totalAmmoUsed;
            set => totalAmmoUsed = value;
        }

        public int TotalCreditSpend
        {
            get => totalCreditSpend;
            set => totalCreditSpend = value;
        }

        /// <summary>
        /// Recomputed on each read from the deathmatch, team and intel win counters, so there is no
        /// stored total to keep in step.
        /// </summary>
        public int TotalMatchWon
        {
            get
            {
                return totalDeathMatchWon + totalTeamMatchWon + totalIntelMatchWon;
            }
        }

        /// <summary>
        /// Likewise, recomputed from the three per-mode play counts.
        /// </summary>
        public int TotalMatchPlayed
        {
            get
            {
                return totalDeathMatchPlayed + totaIntelMatchPlayed + totalTeamMatchPlayed;
            }
        }

        public int TotalDeathMatchWon
        {
            get => totalDeathMatchWon;
            set => totalDeathMatchWon = value;
        }

        public int TotalDeathMatchPlayed
        {
            get => totalDeathMatchPlayed;
            set => totalDeathMatchPlayed = value;
        }

        public float TotalTimeDeathMatchPlayed
        {
            get => totalTimeDeathMatchPlayed;
            set => totalTimeDeathMatchPlayed = value;
        }

        public int TotalTeamMatchWon
        {
            get => totalTeamMatchWon;
            set => totalTeamMatchWon = value;
        }

        public int TotalTeamMatchPlayed
        {
            get => totalTeamMatchPlayed;
            set => totalTeamMatchPlayed = value;
        }

        public float TotalTimeTeamMatchPlayed
        {
            get => totalTimeTeamMatchPlayed;
            set => totalTimeTeamMatchPlayed = value;
        }

        /// <summary>
        /// Reads and writes the intel match win counter, which TotalMatchWon also sums.
        /// </summary>
        public int TotalFlagMatchWon
        {
            get => totalIntelMatchWon;
            set => totalIntelMatchWon = value;
        }

        /// <summary>
        /// Play count for intel matches; TotalMatchPlayed sums it with the other modes.
        /// </summary>
        public int TotaIntelMatchPlayed
        {
            get => totaIntelMatchPlayed;
            set => totaIntelMatchPlayed = value;
        }
        public int TotalIntelCpatured
        {
            get => totalIntelCpatured;
            set => totalIntelCpatured = value;
        }

        public float TotalTimeIntelMatchPlayed
        {
            get => totalTimeIntelMatchPlayed;
            set => totalTimeIntelMatchPlayed = value;
        }
        public string ExperianceLevelImgPath
        {
            get => experianceLevelImgPath;
            set => experianceLevelImgPath = value;
        }

        public double LastServerTime
        {
            get => lastServerTime;
            set => lastServerTime = value;
        }
    }
}
