/*
 * Holds the achievement list as a ScriptableObject asset; SetPlayerProfileInAchivement gives every
 * entry the same profile and clears each claimed flag, which the game-mode progress reads depend
 * on.
 */
using UnityEngine;
using Mirinia.Smokehead.Player.Data;
using UnityEngine.UI;
using Mirinia.Smokehead.Store.Scriptable.Weapon;
using Mirinia.Smokehead.UI;

namespace Mirinia.Smokehead.Stats
{
    public class AchivementsListScriptable : ScriptableObject
    {
        public Achivement[] achivementList;

        public void SetPlayerProfileInAchivement(PlayerProfile playerProfile)
        {
            for (int i = 0; i < achivementList.Length; i++)
            {
                achivementList[i].SetPlayerProfile(playerProfile);
                achivementList[i].IsClaimed = false;
            }
        }
    }
}
