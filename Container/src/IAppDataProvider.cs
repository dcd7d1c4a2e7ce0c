/*
 * Gathers what a hosting application supplies through one object: launch arguments, a backup
 * performer, config conversion and defaults, a first-run step, config props, static data, a custom
 * settings view and presenter, SizeProperties, and deploy file lists.
 */
using Container.Deploy;
using Container.Services.BackupEngine;
using Container.Services.Config;
using Container.Services.FirstRunner;
using Container.StaticData;
using System.Windows.Forms;

namespace Container
{
	public interface IAppDataProvider
	{
		string[] Args { get; }

		IBackupPerformer BackupPerformer { get; }

		ConfigConverterBase ConfigConverter { get; }

		ConfigPropsDefaulter ConfigPropsDefaulter { get; }

		IFirstRunner FirstRunner { get; }

		IConfigProps ConfigProps { get; }

		IStaticData StaticData { get; }

		UserControl CustomSettingsDisplayView { get; }

		IRunnable CustomSettingsPresenter { get; }

		SizeProperties SizeProperties { get; }

		DeployInformation DeployInformation { get; }
	}
}
