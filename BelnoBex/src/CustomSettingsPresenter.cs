/*
 * Wires the account boxes to the configuration model. Run first fills both boxes from the model,
 * then routes each user edit into the model and each model change back into its box. Each call to
 * Run subscribes again, so a second call would add a second set of handlers.
 */
using Container.Models.Interfaces;
using Container.Presenters.Interfaces;
using Container.Views.Interfaces;

namespace BelnoBex {
	/// <summary>
	/// Keeps the account boxes and the configuration in step both ways.
	/// </summary>
	public class CustomSettingsPresenter : ICustomSettingsPresenter {
		private readonly CustomSettingsModel model;
		private readonly CustomSettingsView view;

		public CustomSettingsPresenter(CustomSettingsModel model, CustomSettingsView view) {
			this.model = model;
			this.view = view;
		}

		public ICustomSettingsModel CustomSettingsModel => model;
		public ICustomSettingsView CustomSettingsView => view;

		public void Run() {
			view.SetLogin(model.Login);
			view.SetPassword(model.Password);
			view.LoginEdited += login => model.Login = login;
			view.PasswordEdited += password => model.Password = password;
			model.LoginChanged += () => view.SetLogin(model.Login);
			model.PasswordChanged += () => view.SetPassword(model.Password);
		}
	}
}
