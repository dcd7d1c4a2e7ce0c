/*
 * Runnable presenter that exposes the custom settings model and view it works with.
 */
using Container.Models.Interfaces;
using Container.Views.Interfaces;

namespace Container.Presenters.Interfaces
{
	public interface ICustomSettingsPresenter : IRunnable
	{
		ICustomSettingsModel CustomSettingsModel { get; }

		ICustomSettingsView CustomSettingsView { get; }
	}
}
