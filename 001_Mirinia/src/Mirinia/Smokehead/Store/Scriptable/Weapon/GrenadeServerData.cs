using System;

namespace Mirinia.Smokehead.Store.Scriptable.Weapon
{
    /// <summary>
    /// Plain serializable record of one owned grenade's kill statistics, kept apart from the
    /// scriptable store data.
    /// </summary>
    [Serializable]
    public class GrenadeServerData
    {
        public string id;

        public int totalKill;
    }
}
