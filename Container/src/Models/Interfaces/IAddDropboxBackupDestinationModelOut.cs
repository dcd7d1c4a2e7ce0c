/*
 * Requests the Dropbox add-destination model serves: adding the destination, a new destination ID,
 * texts, both Dropbox path parts and a default name.
 */
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;

namespace Container.Models.Interfaces
{
	public interface IAddDropboxBackupDestinationModelOut
	{
		void AddNewDropboxBackupDestination(DropboxBackupDestination dbd);

		int GetNewBackupDestinationID();

		ITexts GetTexts();

		string GetDropboxFixedPath();

		string GetDropboxChangeablePath();

		string GetDefaultName();
	}
}
