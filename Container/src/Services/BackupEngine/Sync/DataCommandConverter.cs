using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;
using Container.Services.BackupEngine.BackupDestinations;

namespace Container.Services.BackupEngine.Sync
{
    public class DataCommandConverter : IDataCommandConverter
    {
        /// <summary>
        /// Convert list of source files to list of destination files for synchronization. 
        /// </summary>
        public async Task<List<DataSyncCommand>> Convert(string backupResultLocalBasePath, List<BackupResultDataCommand> list)
        {
            // The conversion runs on a thread-pool task, so an exception thrown inside it surfaces
            // when the caller awaits.
            return await Task.Run(delegate
            {
                var syncComm = new List<DataSyncCommand>();
                // Separators are unified to backslashes so the containment test below works when
                // the base path arrives with forward slashes; entry paths get the same treatment
                // for the test only.
                backupResultLocalBasePath = backupResultLocalBasePath.Replace("/", "\\");

                foreach (var brdc in list)
                {
                    // Case-insensitive substring test: every entry must lie under the base path,
                    // and a single entry outside it aborts the whole conversion with no partial
                    // result.
                    if (brdc.LocalPath.Replace("/", "\\").ToLower().Contains(backupResultLocalBasePath.ToLower()))
                    {
                        string localPath = string.Empty;
                        string remotePath = string.Empty;

                        // Any other data type falls through with empty local and remote paths and
                        // is still added as a command.
                        if (brdc.Params.DataType == DataType.File)
                        {
                            localPath = DirectoryUtils.NormalizeFilePath(brdc.LocalPath);
                            // The local path keeps its case, as the file system may need it; the
                            // remote path is relative to the base, e.g. base "c:\data" and file
                            // "c:\data\a\b.txt" give "a/b.txt", lowercased.
                            remotePath = DirectoryUtils.GetRelativeFileName(backupResultLocalBasePath, brdc.LocalPath).ToLower();
                        }
                        else if (brdc.Params.DataType == DataType.Directory)
                        {
                            localPath = DirectoryUtils.NormalizeDirectoryPath(brdc.LocalPath);
                            remotePath = DirectoryUtils.GetRelativeDirectoryName(backupResultLocalBasePath, brdc.LocalPath).ToLower();
                        }

                        syncComm.Add(new DataSyncCommand(brdc.Params, localPath, remotePath));
                    }
                    else
                    {
                        Logger.Error("DataCommandConverter.Convert: BackupResultLocalBasePath: {0}", backupResultLocalBasePath);
                        Logger.Error("DataCommandConverter.Convert: brdc.LocalPath: {0}", brdc.LocalPath);

                        throw new InvalidOperationException("DataCommandConverter.Convert: Invalid BackupResultLocalBasePath");
                    }
                }

                return syncComm;

            });
        }
    }
}
