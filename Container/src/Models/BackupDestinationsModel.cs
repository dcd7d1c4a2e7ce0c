/*
 * Passes backup-destination traffic between two sides through events. A removal call goes out as
 * BackupDestinationRemovalRequired, and a changed list arriving through the In interface is
 * re-raised as BackupDestinationsChanged. GetBackupDestinations returns the collection given to
 * the constructor, because incoming changes are forwarded rather than stored.
 */
using Container.Models.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.ObjectModel;

namespace Container.Models
{
	public class BackupDestinationsModel : IBackupDestinationsModel, IBackupDestinationsModelOut, IBackupDestinationsModelIn
	{
		ReadOnlyCollection<IBackupDestination> dests = null;

		public BackupDestinationsModel(ReadOnlyCollection<IBackupDestination> dests)
		{
			this.dests = dests;
		}

		public event Action<IBackupDestination> BackupDestinationRemovalRequired;
		public event Action<ReadOnlyCollection<IBackupDestination>> BackupDestinationsChanged;

		public ReadOnlyCollection<IBackupDestination> GetBackupDestinations()
		{
			return this.dests;
		}

		public void RemoveBackupDestination(IBackupDestination backupDestinationToRemove)
		{
			BackupDestinationRemovalRequired?.Invoke(backupDestinationToRemove);
		}

		/// <summary>
		/// This is an explicit implementation because the class also has an event with the same
		/// name from the Out interface. Callers can reach this method only through an
		/// IBackupDestinationsModelIn reference.
		/// </summary>
		void IBackupDestinationsModelIn.BackupDestinationsChanged(ReadOnlyCollection<IBackupDestination> dests)
		{
			BackupDestinationsChanged?.Invoke(dests);
		}
	}
}
