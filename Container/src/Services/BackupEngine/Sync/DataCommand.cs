/*
 * Base for sync commands: holds the Sourceable, Command and DataType triple and the shared
 * file-path check.
 */
using System;

namespace Container.Services.BackupEngine.Sync
{
    public class DataCommand
    {
        public IDataCommandParams Params { get; private set; }

        public DataCommand(IDataCommandParams cp)
        {
            Params = cp;
        }

        public override string ToString()
        {
            // For example: Sourceable: Yes Command: Create DataType: File.
            return string.Format("{0}: {1} {2}: {3} {4}: {5}", "Sourceable", Params.Sourceable, "Command", Params.Command, "DataType", Params.DataType);
        }

        /// <summary>
        /// Fix for odd C#: Path.GetDirectoryName("/dir/") ->"/"; Path.GetDirectoryName("D:/dir/subdir/") -> "D:/dir/subdir" !.
        /// </summary>
        protected void ThrowIfFilePathInvalid(string filePath)
        {
            // a/b/test.dat and the empty string pass; a/b/ or a\b\ throws. A null path throws
            // NullReferenceException from EndsWith.
            if (filePath.EndsWith(@"\") || filePath.EndsWith(@"/"))
            {
                throw new InvalidOperationException("Local file name ends with slash, so it seems it is not a valid file name.");
            }
        }
    }
}
