/// <summary>
/// The server's answer to an energy request.
/// </summary>
public class LocalEnergy
{
    public string error;
    public CurrentEnergyDataFromServer data;
}
