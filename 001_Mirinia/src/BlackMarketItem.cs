/*
 * Serializable record of one black market offer: item ID, cost, currency, category and purchased
 * flag.
 */
using Mirinia.Smokehead.Store;
using Mirinia.Smokehead.Store.Scriptable;
using System;

[Serializable]
public class BlackMarketItem
{
    public string ItemID;
    public int Cost;
    public CostType ValueType;
    public BlackMarketItemCategory ItemType;
    public bool Purchased=false;
}
