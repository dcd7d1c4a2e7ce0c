/*
 * Lets the add-destination flow fetch the application's static data.
 */
using Container.StaticData;

namespace Container.Models.Interfaces
{
	public interface IAddBackupDestinationModel
	{
		IStaticData GetStaticData();
	}
}
