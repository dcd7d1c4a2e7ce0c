/*
 * Defines two sides of the destinations model. The In side carries the removal-request event and a
 * method that feeds in a changed list. The Out side offers removal, the current list and the
 * change event.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.ObjectModel;

namespace Container.Models.Interfaces
{
	public interface IBackupDestinationsModelIn
	{
		event Action<IBackupDestination> BackupDestinationRemovalRequired;

		/// <summary>
		/// Shares its name with the Out event, so a class implementing both sides must implement
		/// one of them explicitly, as BackupDestinationsModel does.
		/// </summary>
		void BackupDestinationsChanged(ReadOnlyCollection<IBackupDestination> dests);
	}

	public interface IBackupDestinationsModelOut
	{
		void RemoveBackupDestination(IBackupDestination backupDestinationToRemove);

		ReadOnlyCollection<IBackupDestination> GetBackupDestinations();

		event Action<ReadOnlyCollection<IBackupDestination>> BackupDestinationsChanged;
	}
}

namespace Container.Models.Interfaces
{
	public interface IBackupDestinationsModel : IBackupDestinationsModelIn, IBackupDestinationsModelOut
	{
	}
}
