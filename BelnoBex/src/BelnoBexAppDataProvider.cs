/*
 * Builds BelnoBex's pieces for the container from the command-line arguments. It reads the
 * configuration from the store obtained for BelnoBexConfigProps and writes it back after each
 * property change. The backup performer and the settings model share the same configuration and
 * static data instances, so a login typed in the settings view is the one the next backup signs in
 * with.
 */
using System.Drawing;
using System.Windows.Forms;
using Container;
using Container.Deploy;
using Container.Services.BackupEngine;
using Container.Services.Config;
using Container.Services.FirstRunner;
using Container.StaticData;

namespace BelnoBex {
	/// <summary>
	/// BelnoBex's pieces for the container: its configuration, saved on every change, its texts and
	/// links, the account backup and the account settings.
	/// </summary>
	public class BelnoBexAppDataProvider : IAppDataProvider {
		private readonly object saveLock = new object();
		private readonly BelnoBexConfigProps configProps;
		private readonly BelnoBexStaticData staticData = new BelnoBexStaticData();
		private readonly CustomSettingsPresenter customSettingsPresenter;

		public BelnoBexAppDataProvider(string[] args) {
			Args = args;
			IConfigStore store = ConfigStoreProvider.Get(typeof(BelnoBexConfigProps));
			// The cast throws if the store returns an object of any other type.
			configProps = (BelnoBexConfigProps)store.Read();
			// The version checker writes from its own thread, so saves take turns.
			configProps.PropertyChanged += (o, e) => { lock (saveLock) { store.Save(configProps); } };
			BackupPerformer = new BelnoBexBackupPerformer(configProps, staticData);
			var view = new CustomSettingsView();
			CustomSettingsDisplayView = view;
			// This only creates the presenter; it wires itself to the view when the container
			// calls Run on CustomSettingsPresenter.
			customSettingsPresenter = new CustomSettingsPresenter(new CustomSettingsModel(configProps, staticData.Texts), view);
		}

		public string[] Args { get; }
		public IBackupPerformer BackupPerformer { get; }
		public ConfigConverterBase ConfigConverter { get; } = new BelnoBexConfigConverter();
		/// <summary>
		/// Null here and on the next line: this app supplies no defaulter and no first runner.
		/// </summary>
		public ConfigPropsDefaulter ConfigPropsDefaulter => null;
		public IFirstRunner FirstRunner => null;
		public IConfigProps ConfigProps => configProps;
		public IStaticData StaticData => staticData;
		public UserControl CustomSettingsDisplayView { get; }
		public IRunnable CustomSettingsPresenter => customSettingsPresenter;
		public SizeProperties SizeProperties { get; } = new SizeProperties { MainFormSize = new Size(530, 320), SettingsRatio = 1.0 };
		public DeployInformation DeployInformation { get; } = new BelnoBexDeployInformation();
	}
}
