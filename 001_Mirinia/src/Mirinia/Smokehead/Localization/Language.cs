using System;

namespace Mirinia.Smokehead.Localization
{
    /// <summary>
    /// A language the game can be shown in; its id is its index in PlayerSettings.languages.
    /// </summary>
    [Serializable]
    public class Language
    {
        public int id;
        public string name;
    }
}
