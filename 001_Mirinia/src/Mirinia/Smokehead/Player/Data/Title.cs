using System;
namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// Title shown with a player, with its sprite location.
    /// </summary>
    [Serializable]
    public class Title
    {
        public int id;    //same as the name of PNG file
        public string titleName;
        public string spritePath;   //Path where the title sprites are stored
    }
}
