/*
 * Plain enums shared across the SDK: the runtime platform, the HTTP verb, the Open Graph action
 * type and the share dialog mode.
 */
namespace Facebook.Unity
{
	public enum FacebookUnityPlatform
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
