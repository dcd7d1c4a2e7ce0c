/*
 * Settings model that relays the backup period through events. ChangeBackupPeriod raises
 * BackupPeriodChanged, BackupPeriodModified raises BackupPeriodMod, and the current period is read
 * from the config props. Neither event is tied to the config.
 */
using Container.Models.Interfaces;
using Container.Services.Config;
using Container.StaticData;
using System;

namespace Container.Models
{
	public class SettingsModel : ISettingsModel, ISettingsModelIn, ISettingsModelOut
	{
		IConfigProps configProps;

		IStaticData staticData = null;

		public SettingsModel(IStaticData staticData, IConfigProps configProps)
		{
			this.staticData = staticData;
			this.configProps = configProps;
		}

		public event Action<TimeSpan> BackupPeriodMod;

		public void ChangeBackupPeriod(TimeSpan newBackupPeriod)
		{
			BackupPeriodChanged?.Invoke(newBackupPeriod);
		}

		public TimeSpan GetCurrentBackupPeriod()
		{
			// Reads Value from a nullable TimeSpan, so it throws InvalidOperationException when
			// the config holds no backup period.
			return configProps.BackupPeriod.Value;
		}

		public void BackupPeriodModified(TimeSpan backupPeriod)
		{
			BackupPeriodMod?.Invoke(backupPeriod);
		}

		public event Action<TimeSpan> BackupPeriodChanged;
	}
}
