/*
 * Destination list view. Callers push a read-only list in, and the view raises add and remove
 * requests.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.ObjectModel;

namespace Container.Views.Interfaces
{
	public interface IBackupDestinationsView
	{
		event Action<IBackupDestination> RemoveBackupDestination;

		event Action AddBackupDestination;

		void SetBackupDestinations(ReadOnlyCollection<IBackupDestination> backupDestinations);

		void ShowView();
	}
}
