/*
 * Lists the current destinations and keeps the view in step with the model. The view is filled
 * once at construction and again whenever the model raises BackupDestinationsChanged. Add requests
 * go to the injected add presenter, and removals go straight to the model.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;

namespace Container.Presenters
{
    public class BackupDestinationsPresenter : IRunnable
    {
        private IBackupDestinationsView view = null;

        /// <summary>
        /// Current backup destinations management
        /// </summary>
        public BackupDestinationsPresenter(IBackupDestinationsModelOut model, IBackupDestinationsView view, IRunnable addPresenter)
        {
            this.view = view;

            view.AddBackupDestination += () => addPresenter.Run();
            view.RemoveBackupDestination += (b) => model.RemoveBackupDestination(b);

            view.SetBackupDestinations(model.GetBackupDestinations());
            model.BackupDestinationsChanged += (dests) => view.SetBackupDestinations(dests);
        }

        public void Run()
        {
            view.ShowView();
        }
    }
}
