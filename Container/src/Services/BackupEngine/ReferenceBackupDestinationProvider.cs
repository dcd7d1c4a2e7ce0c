/*
 * Chooses the local destination a backup writes to first. This is the first Local-type entry in
 * the list or, when there is none, a new LocalBackupDestination over the temporary directory.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Container.Services.BackupEngine
{
    internal class ReferenceBackupDestinationProvider : IReferenceBackupDestinationProvider
    {
        string temporaryDirectory = string.Empty;
        
        public ReferenceBackupDestinationProvider(string tempDirectory)
        {
            temporaryDirectory = tempDirectory;
        }

        public LocalBackupDestination GetLocalBackupDestination(List<IBackupDestination> backupDestinations, out bool cleanupIsNeeded)
        {
            // Stays false unless the destination is created here; true tells the caller that the
            // returned destination is temporary and not one of the configured ones.
            cleanupIsNeeded = false;

            IBackupDestination ibdLocal = backupDestinations.FirstOrDefault(d => d.Type == BackupDestinationType.Local);

            if (ibdLocal == null)
            {
                Logger.Trace("ReferenceBackupDestinationProvider.GetLocalBackupDestination: no local backup configured. Creating temporary local backup destination");

                ibdLocal = new LocalBackupDestination(0, temporaryDirectory, "Internal Backup Destination", true);
                cleanupIsNeeded = true;
            }

            Logger.Trace("ReferenceBackupDestinationProvider.GetLocalBackupDestination: localBackupDestination: {0}", (ibdLocal as LocalBackupDestination).FullPath);

            return ibdLocal as LocalBackupDestination;
        }
    }
}
