/*
 * Carries the byte count a backup engine reports for one run; BackupScheduler copies it into its
 * completion state.
 */
namespace Container.Services.BackupEngine
{
    public class BackupResult
    {
        public BackupResult(long bytesBackedOnTheLastRun)
        {
            BytesBackedOnTheLastRun = bytesBackedOnTheLastRun;
        }

        public long BytesBackedOnTheLastRun { get; private set; }
    }
}
