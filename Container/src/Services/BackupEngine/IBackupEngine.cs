/*
 * Backs up to a list of destinations asynchronously, takes a cancellation token, and returns a
 * BackupResult.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine
{
	public interface IBackupEngine
	{
		Task<BackupResult> BackupAsync(List<IBackupDestination> backupDestinations, CancellationToken cancellationToken);
	}
}
