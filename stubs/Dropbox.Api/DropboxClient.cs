// Stand-in for the Dropbox .NET SDK's DropboxClient (Dropbox.Api.dll): Dropbox's servers can't be
// reached here, so its file routes keep the account's files in a local folder.
using System;
using Dropbox.Api.Files.Routes;

namespace Dropbox.Api
{
    public sealed class DropboxClient : IDisposable
    {
        public DropboxClient(string oauth2AccessToken)
        {
            if (string.IsNullOrEmpty(oauth2AccessToken))
            {
                throw new ArgumentException("Invalid access token", nameof(oauth2AccessToken));
            }

            Files = new FilesUserRoutes();
        }

        public FilesUserRoutes Files { get; private set; }

        public void Dispose()
        {
        }
    }
}
