/*
 * Picks an ID one above the largest ID in the given collection, reading the collection again on
 * each call.
 */
using System.Collections.Generic;

namespace Container.Services.BackupEngine.BackupDestinations
{
    /// <summary>
    /// Finds unique ID for new backup destination
    /// </summary>
    public class BackupDestinationIDProvider
    {
        private ICollection<IBackupDestination> dests = null;

        public BackupDestinationIDProvider(ICollection<IBackupDestination> dests)
        {
            this.dests = dests;
        }

        public int GetNewBackupDestinationID()
        {
            // Starting at -1 makes an empty collection yield 0. With IDs 0, 5 and 2 the result is
            // 6, and gaps below the maximum are not reused.
            int maxID = -1;

            if (dests.Count > 0)
            {
                foreach (var d in dests)
                {
                    if (d.ID > maxID)
                    {
                        maxID = d.ID;
                    }
                }
            }

            maxID++;

            return maxID;
        }
    }
}
