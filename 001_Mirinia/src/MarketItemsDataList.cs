/*
 * ScriptableObject asset holding an array of MarketItem offers.
 */
using Mirinia.Smokehead.UI.Market;
using UnityEngine;

public class MarketItemsDataList : ScriptableObject
{
    public MarketItem[] itemList;
}
