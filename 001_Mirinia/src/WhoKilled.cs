/// <summary>
/// Kill record: killer and victim player ids, weapon id, and hit tag.
/// </summary>
public struct WhoKilled
{
	public int playerId;
	public int playerIdWhoGotKilled;
	public string weaponId;
	public string hitTag;
}
