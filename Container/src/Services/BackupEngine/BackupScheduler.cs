/*
 * Drives periodic backups: StartScheduler stores the initial schedule, then polls once a second
 * and calls RunBackupAsync whenever the due time is unset or past. Each run hands a copy of the
 * destination list to the backup engine. It then moves nextBackupAt forward by the backup period
 * on success or by the error retry span on failure. BackupStarted is raised before the run and
 * BackupCompleted after it. StartScheduler must run first, because the two spans used to compute
 * the due time are set only there.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.ObjectModel;
using System.Threading;
using Utils;

namespace Container.Services.BackupEngine
{
    public class BackupScheduler : IBackupScheduler
    {
        TimeSpan errorAttemptTimeSpan { get; set; }
        TimeSpan backupPeriodTimeSpan { get; set; }

        /// <summary>
        /// Guards RunBackupAsync: a call made while a run is still going returns at once without
        /// raising either event.
        /// </summary>
        bool BackupInProgress = false;

        public event Action BackupStarted;

        public event Action<BackupCompletedResult> BackupCompleted;

        IBackupEngine backupEngine = null;
        ObservableCollection<IBackupDestination> backupDestinations = null;

        DateTime? nextBackupAt = null;
        DateTime? lastBackupAt = null;

        public BackupScheduler(IBackupEngine backupEngine, ObservableCollection<IBackupDestination> backupDestinations)
        {
            this.backupEngine = backupEngine;
            this.backupDestinations = backupDestinations;
        }

        public async Task RunBackupAsync()
        {
            if (BackupInProgress == false)
            {
                BackupStarted?.Invoke();
                BackupInProgress = true;

                CancellationTokenSource cts = new CancellationTokenSource();
                Exception exception = null;
                long bytesOnTheLastRun = 0;
                DateTime currentBackupStartedAt = DateTime.Now;

                try
                {
                    // ToList builds a new list, so later edits to the observable collection do not
                    // change this run. The token comes from a local source that nothing cancels,
                    // so stopping the scheduler never interrupts a running backup.
                    BackupResult br = await backupEngine.BackupAsync(backupDestinations.ToList<IBackupDestination>(), cts.Token);

                    bytesOnTheLastRun = br.BytesBackedOnTheLastRun;

                    // The due time counts from the run's start, not its end: a run starting at
                    // 02:00 with a 24-hour period is due again at 02:00 the next day, however long
                    // it took.
                    nextBackupAt = currentBackupStartedAt + backupPeriodTimeSpan;
                    lastBackupAt = currentBackupStartedAt;
                }
                catch (Exception ex)
                {
                    Logger.Error("BackupScheduler.RunBackupAsync: {0}", ex.ToString());
                    exception = ex;
                    // lastBackupAt keeps the previous success, and bytesOnTheLastRun stays 0. With
                    // a 10-minute error span, a run that started at 02:00 and failed is retried
                    // after 02:10.
                    nextBackupAt = currentBackupStartedAt + errorAttemptTimeSpan;
                }

                Logger.Trace("BackupScheduler.RunBackupAsync: nextBackupAt: {0}", nextBackupAt.ToString());

                BackupCompletedState bcs = new BackupCompletedState(lastBackupAt, nextBackupAt, bytesOnTheLastRun);

                BackupCompletedResult result = new BackupCompletedResult(exception, bcs);
                // Cleared before BackupCompleted fires, so a handler that starts another run is
                // not skipped.
                BackupInProgress = false;
                BackupCompleted?.Invoke(result);
            }
        }

        public async Task StartScheduler(CancellationToken stopAfterBackupCompletedCancellationToken, DateTime? nextBackupAt, DateTime? lastBackupAt, TimeSpan errorAttemptTimeSpan, TimeSpan backupPeriod)
        {
            Logger.Trace("BackupScheduler.StartBackupSystem begin");

            Logger.Trace("BackupScheduler.StartBackupSystem nextBackupAt: {0}", nextBackupAt.HasValue ? nextBackupAt.ToString() : "not set");
            this.nextBackupAt = nextBackupAt;

            Logger.Trace("BackupScheduler.StartBackupSystem lastBackupAt: {0}", lastBackupAt.HasValue ? lastBackupAt.ToString() : "not set");
            this.lastBackupAt = lastBackupAt;

            this.errorAttemptTimeSpan = errorAttemptTimeSpan;
            Logger.Trace("BackupScheduler.StartBackupSystem ErrorAttemptTimeSpan: {0}", this.errorAttemptTimeSpan);

            backupPeriodTimeSpan = backupPeriod;
            Logger.Trace("BackupScheduler.StartBackupSystem backupPeriodTimeSpan: {0}", backupPeriodTimeSpan);

            while (true)
            {
                try
                {
                    // A null due time means a run on the first pass; the comparison uses local
                    // time, like the start stamp in RunBackupAsync.
                    if (this.nextBackupAt == null || this.nextBackupAt < DateTime.Now)
                    {
                        await RunBackupAsync();
                    }
                        
                    // Only this delay observes the stop token, so stopping takes effect between
                    // runs, within about a second. Exceptions other than TaskCanceledException
                    // leave the loop and reach the caller.
                    await Task.Delay(1000, stopAfterBackupCompletedCancellationToken);
                }
                catch (TaskCanceledException)
                {
                    Logger.Trace("BackupScheduler.StartBackupSystem task cancelled exception");
                    break;
                }
            }

            Logger.Trace("BackupScheduler.StartBackupSystem end");
        }
    }
}
