/*
 * Splits the local add-destination model into two sides: an In side of events that listeners
 * subscribe to, and an Out side of calls that raise those events or read the construction data.
 * The combined interface joins both sides.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.Generic;

namespace Container.Models.Interfaces
{
	public interface IAddLocalBackupDestinationModelIn
	{
		event Action<LocalBackupDestination> AddLocalBackupDestination;

		event Action<AccessTestArgs> TestAccessibilityRequired;
	}

	public interface IAddLocalBackupDestinationModelOut
	{
		void AddNewLocalBackupDestination(LocalBackupDestination lbd);

		/// <summary>
		/// Returns a bool synchronously, so the answer must be known by the time the
		/// TestAccessibilityRequired handlers return.
		/// </summary>
		bool TestAccessibility(IBackupDestination backupDestination);

		ICollection<IBackupDestination> GetBackupDestinations();

		string GetDefaultName();
	}
}

namespace Container.Models.Interfaces
{
	public interface IAddLocalBackupDestinationModel : IAddLocalBackupDestinationModelIn, IAddLocalBackupDestinationModelOut
	{
	}
}
