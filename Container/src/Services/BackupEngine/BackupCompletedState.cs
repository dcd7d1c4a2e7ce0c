/*
 * Immutable snapshot of the schedule after a run: when the last successful backup started, when
 * the next is due, and how many bytes were backed. As BackupScheduler fills it, a null timestamp
 * means none is known.
 */
using System;

namespace Container.Services.BackupEngine
{
    public class BackupCompletedState
    {
        public BackupCompletedState(DateTime? lastAt, DateTime? nextAt, long? backedBytesOnTheLastRun)
        {
            LastBackupAt = lastAt;
            NextBackupAt = nextAt;
            BackedBytesOnTheLastRun = backedBytesOnTheLastRun;
        }

        public DateTime? LastBackupAt { get; private set; } = null;
        public DateTime? NextBackupAt { get; private set; } = null;
        public long? BackedBytesOnTheLastRun { get; private set; }
    }
}
