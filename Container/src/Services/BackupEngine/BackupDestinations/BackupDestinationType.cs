/*
 * Kinds of backup destination that the IBackupDestination Type property reports.
 */
namespace Container.Services.BackupEngine.BackupDestinations
{
	public enum BackupDestinationType
	{
		Local,
		Network,
		Dropbox
	}
}
