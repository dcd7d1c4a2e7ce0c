namespace Container.Views.Interfaces
{
	/// <summary>
	/// The product's own settings control, docked inside the settings view's group box.
	/// </summary>
	public interface ICustomSettingsView : IDockable
	{
	}
}
