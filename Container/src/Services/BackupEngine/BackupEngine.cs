/*
 * Runs a backup by first writing it into one local reference destination and then carrying the
 * changes over to the given destinations. The reference provider supplies that local destination,
 * which is prepared and then measured before and after the performer writes the backup into its
 * folder. The converter then turns the performer's result commands into sync commands, and the
 * syncer applies them across the destination list. A temporary reference folder is deleted in a
 * finally block. The returned BackupResult holds the change in the reference destination's used
 * space, or zero when the list is empty.
 */
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.BackupEngine.Sync;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Utils;

namespace Container.Services.BackupEngine
{
    public class BackupEngine : IBackupEngine
    {
        List<IBackupDestination> backupDestinations = null;
        
        IBackupPerformer backupPerformer = null;
        IDataCommandConverter dataCommandConverter = null;
        IDataSyncer dataSyncer = null;
        IReferenceBackupDestinationProvider referenceBackupDestinationProvider = null;

        public BackupEngine(IBackupPerformer backupPerformer, IDataCommandConverter commandConverter, IDataSyncer dataSyncer, IReferenceBackupDestinationProvider referenceBackupDestinationProvider)
        {
            this.referenceBackupDestinationProvider = referenceBackupDestinationProvider;

            this.backupPerformer = backupPerformer;
            this.dataCommandConverter = commandConverter;
            this.dataSyncer = dataSyncer;
        }

        /// <summary>
        /// Backs up into a local reference destination first, then replays the resulting changes on
        /// every other destination.
        /// </summary>
        public async Task<BackupResult> BackupAsync(List<IBackupDestination> backupDestinations, CancellationToken cancellationToken)
        {
            Logger.Trace("BackupEngine.BackupAsync begin");

            this.backupDestinations = backupDestinations;

            // Stays at zero when the destination list is empty; otherwise it is replaced once the
            // reference backup has been measured.
            BackupResult backupResult = new BackupResult(0);
            // Both timing logs measure from this one start time, so the second figure includes the
            // reference phase. For example, 00:02:00 for the reference run followed by one more
            // minute of sync and cleanup logs 00:03:00.
            DateTime startTime = DateTime.Now;

            // An empty list skips the provider, the performer and the syncer entirely, and only a
            // warning is logged.
            if (backupDestinations.Count > 0)
            {
                bool directoryCleanupAfterBackupIsNeeded = false;

                // With no Local destination configured, a temporary one is returned and must be
                // removed afterwards.
                var referenceLocalBackupDestination = referenceBackupDestinationProvider.GetLocalBackupDestination(backupDestinations, out directoryCleanupAfterBackupIsNeeded);

                referenceLocalBackupDestination.Prepare();

                try
                {
                    // Taken before the performer writes anything, so the later difference counts
                    // only this run's change.
                    long totalBytesBeforeBackup = await referenceLocalBackupDestination.GetBackupDestinationUsedSpaceBytesAsync();
                    Logger.Trace("BackupEngine.BackupAsync: totalBytesBeforeBackup: {0} ({1})", totalBytesBeforeBackup, SizeUtils.SizeSuffix(totalBytesBeforeBackup));

                    // The performer writes straight into the reference folder and returns commands
                    // describing what it did there.
                    List<BackupResultDataCommand> backupDataCommands = await backupPerformer.MakeBackupAsync(referenceLocalBackupDestination.FullPath, cancellationToken);

                    long totalBytesAfterBackup = await referenceLocalBackupDestination.GetBackupDestinationUsedSpaceBytesAsync();
                    // The difference of totals, so deletions can make it negative. Example: 1,000
                    // bytes before and 1,500 after give 500.
                    long bytesBackedOnTheLastRun = totalBytesAfterBackup - totalBytesBeforeBackup;
                    backupResult = new BackupResult(bytesBackedOnTheLastRun);
                    Logger.Trace("BackupEngine.BackupAsync: totalBytesAfterBackup: {0} ({1}); bytesBackedOnTheLastRun: {2} ({3})", totalBytesAfterBackup, SizeUtils.SizeSuffix(totalBytesAfterBackup), bytesBackedOnTheLastRun, SizeUtils.SizeSuffix(bytesBackedOnTheLastRun));

                    Logger.Trace("BackupEngine.BackupAsync: reference destination backup execution time: " + (DateTime.Now - startTime).ToString(@"hh\:mm\:ss"));

                    // The converter receives the same reference path the performer wrote into, so
                    // it can resolve the performer's commands against that folder.
                    List<DataSyncCommand> dsComms = await dataCommandConverter.Convert(referenceLocalBackupDestination.FullPath, backupDataCommands);

                    // Runs after the reference backup, because the commands point at files inside the
                    // reference folder.
                    await dataSyncer.Synchronize(referenceLocalBackupDestination, backupDestinations, dsComms);
                }
                finally
                {
                    // Also when a step throws, so a temporary folder never stays behind.
                    if (directoryCleanupAfterBackupIsNeeded)
                    {
                        Logger.Trace("BackupEngine.BackupAsync: cleanup after backup");
                        await DirectoryUtils.DeleteDirectoryNoThrowAsync(referenceLocalBackupDestination.FullPath);
                    }
                }

                // Logged only after the finally block has run, so this time also covers the sync
                // and any temporary folder deletion.
                Logger.Trace("BackupEngine.BackupAsync: backup with sync execution time: " + (DateTime.Now - startTime).ToString(@"hh\:mm\:ss"));
            }
            else
            {
                Logger.Warn("BackupEngine.BackupAsync: no configured backup destinations");
            }

            Logger.Trace("BackupEngine.BackupAsync end");

            return backupResult;
        }
    }
}
