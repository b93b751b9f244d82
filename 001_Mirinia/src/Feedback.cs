/// <summary>
/// Plain struct holding a feedback email, message and type as strings.
/// </summary>
public struct Feedback
{
	public string email;
	public string message;
	public string type;
}
