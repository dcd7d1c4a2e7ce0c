/*
 * Bundles the status panel's observable values as Utils property proxies: backup start and
 * outcome, last and next backup times, byte counts, the operations allowed and disallowed signals,
 * and the display texts.
 */
using Container.StaticData;
using System;
using System.Threading.Tasks;
using Utils;

namespace Container.Models.Interfaces
{
	public interface IStatusModel
	{
		PropertyProxyOut<Task> RunNowRequired { get; }

		PropertyProxy BackupStarted { get; }

		PropertyProxy<Exception> BackupCompleteResult { get; }

		PropertyProxy<DateTime?> LastBackupAt { get; }

		PropertyProxy<DateTime?> NextBackupAt { get; }

		PropertyProxy<long?> BackedBytesOnTheLastRun { get; }

		PropertyProxy<long?> TotalBytesCompleted { get; }

		PropertyProxy OperationsAllowed { get; }

		PropertyProxy OperationsDisallowed { get; }

		ITexts Texts { get; }
	}
}
