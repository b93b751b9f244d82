/*
 * Mask store data; CharacterScriptableData.CharacterMask returns one by its ID.
 */
using System;

namespace Mirinia.Smokehead.Store.Scriptable
{
    [Serializable]
    public class MaskScriptableData : ArmourScriptableData
    {
    }
}
