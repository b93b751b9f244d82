/*
 * Paired mobile-only handler interfaces. The callback side takes raw message strings, and the
 * result side takes ResultContainer objects. Both cover app invites, deferred app links and
 * access-token refresh.
 */
namespace Facebook.Unity.Mobile
{
	internal interface IMobileFacebookCallbackHandler : IFacebookCallbackHandler
	{
		void OnAppInviteComplete(string message);

		void OnFetchDeferredAppLinkComplete(string message);

		void OnRefreshCurrentAccessTokenComplete(string message);
	}

	internal interface IMobileFacebookResultHandler : IFacebookResultHandler
	{
		void OnAppInviteComplete(ResultContainer resultContainer);

		void OnFetchDeferredAppLinkComplete(ResultContainer resultContainer);

		void OnRefreshCurrentAccessTokenComplete(ResultContainer resultContainer);
	}
}
