// SHELL: to be replaced
using System;
using System.Collections.ObjectModel;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class BackupDestinationsView : CommonView, IBackupDestinationsView
    {
        public BackupDestinationsView(string confirmationF, string caption) { }
        public event Action<IBackupDestination> RemoveBackupDestination;
        public event Action AddBackupDestination;
        public void SetBackupDestinations(ReadOnlyCollection<IBackupDestination> backupDestinations) { }
        public void ShowView() { }
    }
}
