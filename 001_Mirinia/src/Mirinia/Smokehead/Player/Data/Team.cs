using System;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// Team picked by the player, with its sprite location.
    /// </summary>
    [Serializable]
    public class Team
    {
        public int id;
        public string teamName;
        public string spritePath; //Path where the team sprites are stored
    }
}
