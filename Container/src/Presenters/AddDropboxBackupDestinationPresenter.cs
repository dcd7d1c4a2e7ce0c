/*
 * Drives the add-Dropbox-destination dialog. Connecting to Dropbox stores an access token in this
 * presenter, and both testing and saving build a destination from that token through
 * CreateDestination, each with a freshly computed ID. Run pre-fills the dialog with the model's
 * default name.
 */
using Container.Models.Interfaces;
using Container.Presenters.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;

namespace Container.Presenters
{
    public class AddDropboxBackupDestinationPresenter : IRunnable
    {
        private IAddDropboxBackupDestinationModel model = null;
        private IAddDropboxBackupDestinationView view = null;
        /// <summary>
        /// Set on each connect attempt; because the auth presenter clears its token when run, a
        /// reconnect that gets no token leaves this empty.
        /// </summary>
        private string AccessToken = string.Empty;

        public AddDropboxBackupDestinationPresenter(IAddDropboxBackupDestinationModel model, IAddDropboxBackupDestinationView view, object parentView,
            IDropboxAuthPresenter dropboxAuthPresenter, IAccessibilityTesterPresenter accessibilityTesterPresenter)
        {
            this.view = view;
            this.model = model;

            view.Initialize(model.GetTexts(), parentView, model.GetDropboxFixedPath(), model.GetDropboxChangeablePath());

            view.ConnectToDropbox += () =>
                {
                    dropboxAuthPresenter.Run();
                    AccessToken = dropboxAuthPresenter.GetAccessToken();
                    // Passes true while no token has been received and false once one has.
                    view.SetConnectToDropboxButtonState(string.IsNullOrEmpty(AccessToken));
                };

            view.BackupDestinationConfigured += (args) => model.AddNewDropboxBackupDestination(CreateDestination(args.FullDropboxPath, args.Name));

            // The test task is handed back through args.Result instead of being awaited here, and
            // the test destination is built with an empty name.
            view.TestAccessibility += args => args.Result =
                accessibilityTesterPresenter.Run(CreateDestination(args.RemotePath, string.Empty), args.HideOnSuccess);
        }

        private DropboxBackupDestination CreateDestination(string fullPath, string name)
        {
            return new DropboxBackupDestination(
                fullPath,
                model.GetNewBackupDestinationID(),
                BackupDestinationType.Dropbox,
                name,
                AccessToken,
                true);
        }

        public void Run()
        {
            view.ShowView(model.GetDefaultName());
        }
    }
}
