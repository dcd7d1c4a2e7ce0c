// Stand-in for the Dropbox .NET SDK's OAuth 2 code flow (Dropbox.Api.dll): the authorize address is
// Dropbox's own, but Dropbox's sign-in can't be had here, so any non-empty code gives a token.
using System;
using System.Threading.Tasks;

namespace Dropbox.Api
{
    public static class DropboxOAuth2Helper
    {
        /// <summary>
        /// The sign-in page that shows the user a code to paste back (no redirect address).
        /// </summary>
        public static Uri GetAuthorizeUri(string clientId)
        {
            return new Uri("https://www.dropbox.com/oauth2/authorize?response_type=code&client_id=" + Uri.EscapeDataString(clientId));
        }

        public static Task<OAuth2Response> ProcessCodeFlowAsync(string code, string appKey)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentException("No authorization code given", nameof(code));
            }

            return Task.FromResult(new OAuth2Response("stub-token-" + code));
        }
    }

    public sealed class OAuth2Response
    {
        internal OAuth2Response(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }
    }
}
