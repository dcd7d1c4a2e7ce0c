/*
 * Two-valued Yes or No flag, read through IDataCommandParams.Sourceable.
 */
namespace Container.Services.BackupEngine.Sync
{
	public enum Sourceable
	{
		Yes,
		No
	}
}
