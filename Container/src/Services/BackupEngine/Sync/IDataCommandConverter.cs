/*
 * Converts backup result commands, together with a local base path, into sync commands
 * asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine.Sync
{
	public interface IDataCommandConverter
	{
		Task<List<DataSyncCommand>> Convert(string backupResultLocalBasePath, List<BackupResultDataCommand> list);
	}
}
