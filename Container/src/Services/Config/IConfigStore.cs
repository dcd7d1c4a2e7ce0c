/*
 * Reads and saves the configuration as an untyped object.
 */
namespace Container.Services.Config
{
	public interface IConfigStore
	{
		object Read();

		void Save(object objToSave);
	}
}
