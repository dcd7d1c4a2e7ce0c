/*
 * Lets the user add a local backup destination: Run suggests a default name that is unique among
 * the stored destinations, and the view's events turn the entered name and path into destinations.
 * A configured destination is stored in the model, while a test destination only goes to the
 * accessibility tester.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;
using Container.Presenters.Interfaces;
using System.Collections.Generic;
using Utils;

namespace Container.Presenters
{
    public class AddLocalBackupDestinationPresenter : IRunnable
    {
        private IAddLocalBackupDestinationView view = null;
        private IAddLocalBackupDestinationModelOut model = null;

        public AddLocalBackupDestinationPresenter(IAddLocalBackupDestinationModelOut model, IAddLocalBackupDestinationView view, IAccessibilityTesterPresenter accessibilityTesterPresenter)
        {
            this.view = view;
            this.model = model;

            // The event passes the name first and the path second, matching CreateDest's parameter
            // order.
            this.view.BackupDestinationConfigured += (name, path) => model.AddNewLocalBackupDestination(CreateDest(name, path));

            // The test builds a nameless destination from the entered path, only to check access.
            view.TestAccessibility += args => args.Result = accessibilityTesterPresenter.Run(CreateDest(string.Empty, args.RemotePath), args.HideOnSuccess);
        }

        /// <summary>
        /// A new ID is computed on each call from the destinations the model holds at that moment.
        /// </summary>
        private LocalBackupDestination CreateDest(string name, string path)
        {
            return new LocalBackupDestination(
                    new Services.BackupEngine.BackupDestinations.BackupDestinationIDProvider(model.GetBackupDestinations()).GetNewBackupDestinationID(),
                    path,
                    name,
                    true);
        }

        public void Run()
        {
            // Names of all stored destinations are collected as the set the default name must
            // avoid.
            var names = new List<string>();

            foreach (var backup in model.GetBackupDestinations())
            {
                names.Add(backup.Name);
            }

            // The default name is made unique against existing destination names so the suggestion
            // does not clash.
            view.ShowView(UniqueNameCreator.GetUniqueName(names, model.GetDefaultName()));
        }
    }
}
