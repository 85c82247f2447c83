/*
 * Adds mobile-only completion callbacks to the shared handler, and each callback receives its
 * result as one message string.
 */
namespace Facebook.Unity.Mobile
{
	internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
	{
		void OnAppInviteComplete(string message);
		void OnFetchDeferredAppLinkComplete(string message);
		void OnRefreshCurrentAccessTokenComplete(string message);
	}
}
