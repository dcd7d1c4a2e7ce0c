/*
 * Bundles the outcome of one backup run for BackupCompleted listeners: the exception that failed
 * it, which BackupScheduler leaves null after success, plus the schedule state.
 */
using System;

namespace Container.Services.BackupEngine
{
    public class BackupCompletedResult
    {
        public BackupCompletedState BackupCompletedState { get; private set; }

        public BackupCompletedResult(Exception ex, BackupCompletedState backupCompletedState)
        {
            Exception = ex;
            BackupCompletedState = backupCompletedState;
        }

        public Exception Exception { get; private set; }
    }
}
