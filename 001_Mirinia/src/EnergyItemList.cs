using Mirinia.Smokehead.UI.Market;
using UnityEngine;

public class EnergyItemList : ScriptableObject
{
    public EnergyItem[] energyList;
}
