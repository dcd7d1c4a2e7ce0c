namespace Container.Services.BackupEngine
{
    /// <summary>
    /// Bytes added on the run; negative when the reference destination shrank.
    /// </summary>
    public class BackupResult
    {
        public BackupResult(int bytesBackedOnTheLastRun)
        {
            BytesBackedOnTheLastRun = bytesBackedOnTheLastRun;
        }

        public int BytesBackedOnTheLastRun { get; private set; }
    }
}
