using Mirinia.Smokehead.Player.Data;
using Mirinia.Smokehead.UI.ScreenPackage;
using UnityEngine;

namespace Mirinia.Smokehead.UI.Screen
{
    /// <summary>
    /// Holds only a playerProfile reference; Start and Update are empty.
    /// </summary>
    public class AchivementScreen : UIScreen
    {
        public PlayerProfile playerProfile;
        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
