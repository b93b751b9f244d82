using System;
using UnityEngine;

namespace Mirinia.Smokehead.Store.Scriptable
{
    /// <summary>
    /// A playable character and the mask and jacket it comes with.
    /// </summary>
    [Serializable]
    public class CharacterScriptableData : ArmourScriptableData
    {
        private const string CHARACTER_PREFAB_PATH = "Characters/";
        private const string HAND_TEXTURE_PATH = "Textures/CharacterHands/";

        [SerializeField] private string maskID;
        [SerializeField] private string jacketID;

        public string MaskID { get => maskID; set => maskID = value; }
        public string JacketID { get => jacketID; set => jacketID = value; }

        public MaskScriptableData CharacterMask()
        {
            return DataManager.instance.GetMask(maskID);
        }

        public JacketScriptableData CharacterJacket()
        {
            return DataManager.instance.GetJacket(jacketID);
        }

        /// <summary>
        /// The Resources path of the texture of the character's hands.
        /// </summary>
        public string HandTexturePath()
        {
            return HAND_TEXTURE_PATH + itemName;
        }

        /// <summary>
        /// The Resources name of the player prefab that the match instantiates for this character.
        /// </summary>
        public string GetCharacterPrefabPath()
        {
            return CHARACTER_PREFAB_PATH + itemName;
        }
    }
}
