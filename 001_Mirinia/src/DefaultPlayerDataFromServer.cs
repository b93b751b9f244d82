/// <summary>
/// The server's answer to a registration: whether the email was known, and the player's data and
/// profile as JSON texts.
/// </summary>
public class DefaultPlayerDataFromServer
{
    public class PlayerDataJson
    {
        public string player_data;
        public string player_profile;
    }

    public string error;
    public bool isExists;
    public PlayerDataJson data;
}
