/// <summary>
/// The player's energy as the server counts it: the energy, the seconds to the next refill, the
/// running energy pack (negative when there is none) and the energy one match costs.
/// </summary>
[System.Serializable]
public class CurrentEnergyDataFromServer
{
    public int energy;
    public float energy_refill_after;
    public int energy_pack;
    public float energy_pack_finish_after;
    public int energy_required_per_play;
}
