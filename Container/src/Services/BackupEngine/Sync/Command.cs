/*
 * The operation a sync command applies: create, update or delete.
 */
namespace Container.Services.BackupEngine.Sync
{
	public enum Command
	{
		Create,
		Update,
		Delete
	}
}
