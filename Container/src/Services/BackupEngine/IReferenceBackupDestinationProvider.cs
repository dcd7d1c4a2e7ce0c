/*
 * Picks a local reference destination from the list and reports through an out flag whether
 * cleanup is needed.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.Generic;

namespace Container.Services.BackupEngine
{
	public interface IReferenceBackupDestinationProvider
	{
		LocalBackupDestination GetLocalBackupDestination(List<IBackupDestination> backupDestinations, out bool cleanupIsNeeded);
	}
}
