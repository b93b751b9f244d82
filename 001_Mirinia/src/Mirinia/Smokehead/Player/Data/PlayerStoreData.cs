/*
 * Holds serialized references to one jacket, one mask and one head gear scriptable asset, kept as
 * a Unity ScriptableObject next to PlayerData.
 */
using UnityEngine;

namespace Mirinia.Smokehead.Player.Data
{
    public class PlayerStoreData : ScriptableObject
    {
        [SerializeField] Mirinia.Smokehead.Store.Scriptable.JacketScriptableData currentJacket;
        [SerializeField] Mirinia.Smokehead.Store.Scriptable.MaskScriptableData currentMask;
        [SerializeField] Mirinia.Smokehead.Store.Scriptable.HeadGearScriptableData currentHeadGear;
        public void LoadScriptablesFromLocal(PlayerData playerData)
        {
        }
    }
}
