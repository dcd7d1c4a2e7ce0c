using System;
using System.Collections.ObjectModel;
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;

namespace Container.Services.Config
{
	/// <summary>
	/// Gives every value that the start reads without a null check its default; values already
	/// set are kept.
	/// </summary>
	public class ConfigPropsDefaulter
	{
		private IConfigProps configProps = null;
		private IStaticData staticData = null;

		public ConfigPropsDefaulter(IConfigProps configProps, IStaticData staticData)
		{
			this.configProps = configProps;
			this.staticData = staticData;
		}

		public void Run()
		{
			if (configProps.BackupDestinations == null)
			{
				configProps.BackupDestinations = new ObservableCollection<IBackupDestination>();
			}
			if (!configProps.BackupPeriod.HasValue)
			{
				configProps.BackupPeriod = staticData.DefaultBackupPeriod;
			}
			if (!configProps.VersionCheckPeriod.HasValue)
			{
				configProps.VersionCheckPeriod = staticData.DefaultVersionCheckPeriod;
			}
			if (!configProps.FirstRunInitPerformed.HasValue)
			{
				configProps.FirstRunInitPerformed = false;
			}
			if (!configProps.UpdateToBetaVersion.HasValue)
			{
				configProps.UpdateToBetaVersion = false;
			}
			// GuidEncoder's layout holds three characters of install id.
			if (string.IsNullOrEmpty(configProps.InstallId))
			{
				configProps.InstallId = Guid.NewGuid().ToString("N").Substring(0, 3);
			}
		}
	}
}
