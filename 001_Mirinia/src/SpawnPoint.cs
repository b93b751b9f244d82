/// <summary>
/// A place in the map where a player comes into the match.
/// </summary>
public class SpawnPoint : MiriniaMonoBehaviour
{
}
