/*
 * Enums for the Facebook platform, HTTP verb, open-graph action kind and share-dialog mode.
 */
namespace Facebook.Unity
{
	internal enum FacebookUnityPlatform
	{
		Unknown,
		Android,
		IOS,
		WebGL,
		WebPlayer
	}

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public enum OGActionType
	{
		SEND,
		ASKFOR,
		TURN
	}

	public enum ShareDialogMode
	{
		AUTOMATIC,
		NATIVE,
		WEB,
		FEED
	}
}
