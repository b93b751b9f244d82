/*
 * Plain serializable record of one gun: its ID, the IDs of the five equipped accessory slots and
 * its kill counters, all held as public fields.
 */
using System;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    [Serializable]
    public class GunServerData
    {
        public string gunID;

        //Accessories ID
        public string currentSilencerID;

        public string currentScopeID;

        public string currentBulletID;

        public string currentTextureID;

        public string currentTacticalDeviceID;

        //Gun Stats
        public int headShot;

        public int longShot;

        public int totalKill;

        public int doubleKill;

        public int tripleKill;

        public int quadKill;

        public int rageKill;
    }
}
