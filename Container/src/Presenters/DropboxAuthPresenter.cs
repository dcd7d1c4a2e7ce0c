/*
 * Opens the Dropbox authorization view and keeps the token it reports through AuthCompleted. Run
 * clears the stored token before showing the view. As a result, GetAccessToken returns an empty
 * string unless the view has reported a token since the latest run, and a token from an earlier
 * run is never returned.
 */
using Container.Presenters.Interfaces;
using Container.Services.Config;
using Container.StaticData;
using Container.Views.Interfaces;

namespace Container.Presenters
{
    /// <summary>
    /// Connects to Dropbox services. Receives access token.
    /// </summary>
    public class DropboxAuthPresenter : IDropboxAuthPresenter, IRunnable
    {
        private string token = string.Empty;
        private IDropboxAuthView view = null;

        public DropboxAuthPresenter(IDropboxAuthView view, object parentView, IStaticData staticData)
        {
            this.view = view;
            this.view.Initialize(parentView, staticData);

            view.AuthCompleted +=
                (token) =>
                {
                    this.token = token;
                };
        }

        public string GetAccessToken()
        {
            return token;
        }

        public void Run()
        {
            token = string.Empty;
            view.ShowView(true);
        }
    }
}
