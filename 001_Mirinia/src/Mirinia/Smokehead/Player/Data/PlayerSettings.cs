using System;
using Mirinia.Smokehead.Localization;

namespace Mirinia.Smokehead.Player.Data
{
    /// <summary>
    /// The player's settings, kept inside PlayerData and so on the server: aim sensitivity, the
    /// graphics level (an index into graphicsQuality), sound and music volume and the language.
    /// </summary>
    [Serializable]
    public class PlayerSettings
    {
        public float mouseSenstivity;
        public int currentGfxIndex;
        public string[] graphicsQuality;
        public float gameSoundValue;
        public float gameMusicValue;
        public Language selectedLanguage;
        public Language[] languages;

        public string GetCurrentGFxSetting()
        {
            return graphicsQuality[currentGfxIndex];
        }
    }
}
