using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sprites, one list per kind of list that shows them, each sprite tagged with the id
/// it is looked up by (an item name, a market image id, a kill-sign id, a bundle id).
/// </summary>
public class ObjectManager : ScriptableObject
{
    [System.Serializable]
    public class SpriteList
    {
        public TypeOfList type;
        public SpriteIdentity[] sprites;
    }

    public Sprite goldImg;
    public Sprite cashImg;
    public List<SpriteList> spriteLists = new List<SpriteList>();

    /// <summary>
    /// The sprite tagged with the id in the given list; null when there is none.
    /// </summary>
    public Sprite GetSprite(TypeOfList list, string id)
    {
        foreach (SpriteList spriteList in spriteLists)
        {
            if (spriteList.type != list)
            {
                continue;
            }
            foreach (SpriteIdentity identity in spriteList.sprites)
            {
                if (identity.id == id)
                {
                    return identity.sprite;
                }
            }
        }
        return null;
    }
}
