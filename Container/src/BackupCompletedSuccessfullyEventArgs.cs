/*
 * Event payload holding the byte count reported for a successful backup run, set once by the
 * constructor.
 */
using System;

namespace Container
{
    internal class BackupCompletedSuccessfullyEventArgs : EventArgs
    {
        public long BackedBytesOnTheLastRun { get; private set; }

        public BackupCompletedSuccessfullyEventArgs(long backedBytesOnTheLastRun)
        {
            this.BackedBytesOnTheLastRun = backedBytesOnTheLastRun;
        }
    }
}
