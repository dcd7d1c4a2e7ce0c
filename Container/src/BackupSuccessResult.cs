/*
 * Holds the byte count backed up on the last run, fixed at construction.
 */
namespace Container
{
    internal class BackupSuccessResult
    {
        public long BackedBytesOnTheLastRun { get; private set; }

        public BackupSuccessResult(long backedBytesOnTheLastRun)
        {
            this.BackedBytesOnTheLastRun = backedBytesOnTheLastRun;
        }
    }
}
