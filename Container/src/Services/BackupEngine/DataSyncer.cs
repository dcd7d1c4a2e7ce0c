/*
 * Replays a list of sync commands, in order, onto each destination except the reference one.
 * Commands run one at a time and each is awaited. An exception from any destination therefore
 * stops the whole pass: later commands and destinations are left untouched, and the exception
 * propagates to the caller.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Utils;

namespace Container.Services.BackupEngine
{
    public class DataSyncer : IDataSyncer
    {
        public async Task Synchronize(IBackupDestination referenceBackupDestination, List<IBackupDestination> dests, List<DataSyncCommand> coms)
        {
            Logger.Trace("DataSyncer.Synchronize begin");

            DateTime startMark = DateTime.Now;

            Logger.Trace("DataSyncer.Synchronize: files to sync:");
            foreach (DataSyncCommand command in coms)
            {
                Logger.Trace("DataSyncer.Synchronize: {0}    {1}", Environment.NewLine, command.ToString());
            }

            // The check below compares references, so the reference destination is skipped only
            // when that same object is in dests.
            foreach (var dest in dests)
            {
                Logger.Trace("DataSyncer.Synchronize: synchronizing {0}; type: {1}", dest.Name, dest.Type);

                // these files have been already backed in this destination by the BackupPerformer
                if (dest != referenceBackupDestination)
                {
                    foreach (var command in coms)
                    {
                        Logger.Trace("DataSyncer.Synchronize: {0}    {1}", Environment.NewLine, command.ToString());
                        await dest.PerformDataSyncCommand(command);
                    }
                }
                else
                {
                    Logger.Trace("DataSyncer.Synchronize: skip {0} since it is reference local destination", referenceBackupDestination.Name);
                }

                Logger.Trace("DataSyncer.Synchronize: synchronized {0}; type: {1}", dest.Name, dest.Type);
            }

            Logger.Trace("DataSyncer.Synchronize end; total execution time: {0}", DateTime.Now - startMark);
        }
    }
}
