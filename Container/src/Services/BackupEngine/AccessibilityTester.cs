/*
 * Probes a backup destination with a full round trip of sync commands against a throwaway file and
 * reports whether every step completed. A small local file is written under the temporary
 * directory. It is then created and updated at the destination and deleted there, and finally the
 * destination's test1 folder is removed. Any exception at any step makes the answer false instead
 * of escaping.
 */
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.BackupEngine.Sync;
using System;
using System.IO;
using System.Threading.Tasks;
using Utils;

namespace Container.Services.BackupEngine
{
    public class AccessibilityTester
    {
        /// <summary>
        /// Root for the local probe file; IsDestinationAccessible builds
        /// temporaryDirectory/test1/test2/test.dat beneath it.
        /// </summary>
        private string temporaryDirectory = null;

        public AccessibilityTester(string temporaryDirectory)
        {
            this.temporaryDirectory = temporaryDirectory;
        }

        public async Task<bool> IsDestinationAccessible(IBackupDestination backupDestination)
        {
            Logger.Trace("AccessibilityTester.IsDestinationAccessible: checking {0}", backupDestination.ToString());

            bool result = false;
            
            try
            {
                DataCommandParams dcp = null;
                DataSyncCommand dsc = null;

                // The local path uses the platform separator through Path.Combine, while the
                // remote relative path is always written with forward slashes.
                string localFileName = Path.Combine(temporaryDirectory, "test1", "test2", "test.dat");
                string relativeRemoteFileName = @"test1/test2/test.dat";
                
                // CreateDirectory succeeds when the folders already exist, so repeated probes
                // reuse them; only the file is removed at the end.
                Directory.CreateDirectory(Path.GetDirectoryName(localFileName));
                File.WriteAllText(localFileName, "text");

                // create (and create dirs if not exist)
                dcp = new DataCommandParams(Sourceable.Yes, Command.Create, DataType.File);
                // Create runs before update so that the update targets a file the destination
                // already holds.
                dsc = new DataSyncCommand(dcp, localFileName, relativeRemoteFileName);
                Logger.Trace("AccessibilityTester.IsDestinationAccessible: performing create directories and files");
                await backupDestination.PerformDataSyncCommand(dsc);

                // update
                dcp = new DataCommandParams(Sourceable.Yes, Command.Update, DataType.File);
                dsc = new DataSyncCommand(dcp, localFileName, relativeRemoteFileName);
                Logger.Trace("AccessibilityTester.IsDestinationAccessible: performing update directories and files");
                await backupDestination.PerformDataSyncCommand(dsc);

                // delete file
                dcp = new DataCommandParams(Sourceable.No, Command.Delete, DataType.File);
                // The file is deleted before test1, the folder that contains it.
                dsc = new DataSyncCommand(dcp, localFileName, relativeRemoteFileName);
                Logger.Trace("AccessibilityTester.IsDestinationAccessible: performing file delete");
                await backupDestination.PerformDataSyncCommand(dsc);

                // delete with testing data
                dcp = new DataCommandParams(Sourceable.No, Command.Delete, DataType.Directory);
                // A Directory command skips the file-path check in DataSyncCommand, so the empty
                // source path is accepted.
                dsc = new DataSyncCommand(dcp, string.Empty, "test1");
                Logger.Trace("AccessibilityTester.IsDestinationAccessible: performing folder delete");
                await backupDestination.PerformDataSyncCommand(dsc);

                // Reached only after all four commands succeed; after a failure the local file
                // stays, and the next probe's WriteAllText overwrites it.
                File.Delete(localFileName);

                result = true;
            }
            catch (Exception ex)
            {
                // Every failure, local or remote, is reported as false; the exception itself goes
                // only to the log.
                Logger.Warn("AccessibilityTester.IsDestinationAccessible: exception {0}", ex.ToString());
            }

            Logger.Trace("AccessibilityTester.IsDestinationAccessible: result {0}", result);

            return result;
        }
    }
}
