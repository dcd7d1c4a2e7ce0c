/*
 * A plain holder pairing a Dropbox destination's full path with its name.
 */
namespace Container.Views.Interfaces
{
	public class DropboxBackupDestinationParams
	{
		public string FullDropboxPath { get; set; }

		public string Name { get; set; }
	}
}
