/*
 * Shows a dialog for picking a destination type and hands the choice to the matching add
 * presenter, local or Dropbox. The view is initialized with the model's static data before the
 * selection handler is attached. Run only shows the view; all dispatch happens in the handler as
 * the user picks a type.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;
using System;

namespace Container.Presenters
{
    public class AddBackupDestinationPresenter : IRunnable
    {
        private IAddBackupDestinationView view = null;

        /// <summary>
        /// Presenter for adding backup destination (by type)
        /// </summary>
        public AddBackupDestinationPresenter(IAddBackupDestinationModel model, IAddBackupDestinationView view,
            object parentView, IRunnable addLocalBackupDestinationPresenter, IRunnable addDropboxBackupDestinationPresenter)
        {
            view.Initialize(model.GetStaticData(), parentView);
            this.view = view;

            this.view.BackupDestinationTypeSelected += (type) =>
                {
                    if (type == BackupDestinationType.Local)
                    {
                        addLocalBackupDestinationPresenter.Run();
                    }
                    else if (type == BackupDestinationType.Dropbox)
                    {
                        addDropboxBackupDestinationPresenter.Run();
                    }
                    else
                    {
                        var message = string.Format("No presenter for {0} destination", type);
                        Utils.Logger.Error(message);
                        throw new InvalidOperationException(message);
                    }
                };
        }

        public void Run()
        {
            view.ShowView(true);
        }
    }
}
