/*
 * Gives the settings view the account login and password by reading and writing them straight
 * through BelnoBexConfigProps, and re-raises that object's change events as its own, so
 * subscribers never reference the configuration.
 */
using System;
using Container.Models.Interfaces;
using Container.StaticData;

namespace BelnoBex {
	/// <summary>
	/// The account's login and password, kept in the configuration (the provider saves it on
	/// every change).
	/// </summary>
	public class CustomSettingsModel : ICustomSettingsModel {
		private readonly BelnoBexConfigProps configProps;

		public CustomSettingsModel(BelnoBexConfigProps configProps, ITexts texts) {
			this.configProps = configProps;
			CustomSettingsGroupName = texts.CustomSettingsGroupBoxName;
			// Each wrapper looks up this model's subscribers only when the configuration raises
			// its event, so handlers attached after construction are still called.
			configProps.LoginChanged += () => LoginChanged?.Invoke();
			configProps.PasswordChanged += () => PasswordChanged?.Invoke();
		}

		public string CustomSettingsGroupName { get; }

		public event Action LoginChanged;
		public event Action PasswordChanged;

		public string Login {
			get { return configProps.Login; }
			set { configProps.Login = value; }
		}

		public string Password {
			get { return configProps.Password; }
			set { configProps.Password = value; }
		}
	}
}
