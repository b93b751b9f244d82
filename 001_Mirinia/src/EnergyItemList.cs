/*
 * ScriptableObject asset holding the energy pack offers as MarketItem entries.
 */
using Mirinia.Smokehead.UI.Market;
using UnityEngine;

public class EnergyItemList : ScriptableObject
{
    public MarketItem[] energyList;
}
