using System.Collections.Generic;
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// The player's current missions and the seconds until the server renews them.
    /// </summary>
    public class PlayerMissionData : ScriptableObject
    {
        public List<PlayerMission> playerMissions = new List<PlayerMission>();
        public int timer;
    }
}
