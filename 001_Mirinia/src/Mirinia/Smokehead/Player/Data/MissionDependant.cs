using System;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// What a mission is tied to: a game mode, a map or a weapon, named by its id.
    /// </summary>
    [Serializable]
    public class MissionDependant
    {
        public MissionDependantType mDType;
        public string mDTypeId;
    }
}
