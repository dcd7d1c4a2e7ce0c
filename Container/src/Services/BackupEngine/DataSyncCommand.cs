/*
 * A sync command naming a local source path and a path relative to the destination root; for file
 * commands both paths are checked for a trailing slash when it is built.
 */
using Container.Services.BackupEngine.Sync;
using System;

namespace Container.Services.BackupEngine
{
    public class DataSyncCommand : DataCommand
    {
        public DataSyncCommand(IDataCommandParams p, string sourcePath, string destinationRelativePath) : base(p)
        {
            SourcePath = sourcePath;
            DestinationRelativePath = destinationRelativePath;

            if (p.DataType == DataType.File)
            {
                ThrowIfFilePathInvalid(SourcePath);
                ThrowIfFilePathInvalid(DestinationRelativePath);
            }
        }

        public string SourcePath { get; private set; }
        public string DestinationRelativePath { get; private set; }

        public override string ToString()
        {
            // Gives three lines, params, source and dest, with dest padded by two spaces so the
            // values line up; DataSyncer logs this text.
            string result = string.Format("params: {0}", Params.ToString()) + Environment.NewLine;
            result += string.Format("source: {0}", SourcePath) + Environment.NewLine;
            result += string.Format("  dest: {0}", DestinationRelativePath) + Environment.NewLine;

            return result;
        }
    }
}
