/*
 * Applies a list of sync commands to several destinations asynchronously, given a reference
 * destination.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine
{
	public interface IDataSyncer
	{
		Task Synchronize(IBackupDestination referenceBackupDestination, List<IBackupDestination> dests, List<DataSyncCommand> coms);
	}
}
