/*
 * Parameters of a data command: the sourceable flag, the operation and the data type.
 */
namespace Container.Services.BackupEngine.Sync
{
	public interface IDataCommandParams
	{
		Sourceable Sourceable { get; }

		Command Command { get; }

		DataType DataType { get; }
	}
}
