/*
 * Carries a destination to an accessibility check and brings the handler's answer back in the
 * settable Result, which starts as false.
 */
using Container.Services.BackupEngine.BackupDestinations;

namespace Container.Models.Interfaces
{
	public class AccessTestArgs
	{
		public AccessTestArgs(IBackupDestination backupDestination)
		{
			this.BackupDestination = backupDestination;
		}

		public IBackupDestination BackupDestination { get; private set; }

		public bool Result { get; set; }
	}
}
