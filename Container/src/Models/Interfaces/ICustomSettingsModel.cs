/*
 * Supplies the group name used for the custom settings.
 */
namespace Container.Models.Interfaces
{
	public interface ICustomSettingsModel
	{
		string CustomSettingsGroupName { get; }
	}
}
