/*
 * Pairs a data command with one local path.
 */
using Container.Services.BackupEngine.Sync;

namespace Container.Services.BackupEngine
{
    public class BackupResultDataCommand : DataCommand
    {
        public BackupResultDataCommand(IDataCommandParams p, string localPath) : base(p)
        {
            // Only file commands reject a trailing slash, so directory commands may pass folder
            // paths ending in a separator; an invalid file path throws before LocalPath is set.
            if (p.DataType == DataType.File)
            {
                ThrowIfFilePathInvalid(localPath);
            }

            LocalPath = localPath;
        }

        public string LocalPath { get; private set; }
    }
}
