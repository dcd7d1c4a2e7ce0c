/*
 * Says whether a sync command targets a file or a directory.
 */
namespace Container.Services.BackupEngine.Sync
{
	public enum DataType
	{
		File,
		Directory
	}
}
