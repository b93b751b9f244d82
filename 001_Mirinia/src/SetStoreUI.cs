/*
 * On start, sizes the gun scroll list to the number of gun entries, building one list item per
 * entry.
 */
using UnityEngine;
using Mirinia.Smokehead.Store.Items;

public class SetStoreUI : MonoBehaviour
{
    public GunStoreData[] gunData;
    public ScrollableList gunScroll;
    public GunItemManager gunItemManager;

    private void Start()
    {
        SetGuns();
    }

    private void SetGuns()
    {
        gunScroll.OnStart(gunData.Length);
    }
}
