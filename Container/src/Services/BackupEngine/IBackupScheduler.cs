/*
 * Scheduler contract. StartScheduler takes a stop token, the next and last backup times, an
 * error-attempt span and the period. RunBackupAsync starts a backup directly, and events report
 * start and completion.
 */
using Container.StaticData;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine
{
	public interface IBackupScheduler
	{
		event Action BackupStarted;

		event Action<BackupCompletedResult> BackupCompleted;

		Task StartScheduler(CancellationToken stopAfterBackupCompletedCancellationToken, DateTime? nextBackupAt, DateTime? lastBackupAt, TimeSpan errorAttemptTimeSpan, TimeSpan backupPeriod);

		Task RunBackupAsync();
	}
}
