/*
 * Produces a backup in a download directory asynchronously, takes a cancellation token, and
 * returns the resulting data commands.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine
{
	public interface IBackupPerformer
	{
		Task<List<BackupResultDataCommand>> MakeBackupAsync(string downloadDirectory, CancellationToken cancellationToken);
	}
}
