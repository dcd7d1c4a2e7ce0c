/*
 * Moves settings from the old per-key provider into a new-format config object, once.
 * ConvertIfNecessary runs only when the target has no ConfigVersion and the old provider has a
 * BackupDestination. It first copies every old value that is set into a private holder. It then
 * calls the subclass hook SpecificConvertV1_V2. Finally it writes all held values onto the target
 * and stamps ConfigVersion = 2, so later calls do nothing.
 */
using System;
using System.Collections.ObjectModel;
using Utils;
using Container.Services.BackupEngine.BackupDestinations;

namespace Container.Services.Config
{
	/// <summary>
	/// Subclasses supply only SpecificConvertV1_V2. The base assigns its twelve properties after
	/// that hook returns, so any value the hook sets for one of them is overwritten.
	/// </summary>
	public abstract class ConfigConverterBase
	{
		/// <summary>
		/// Every member is nullable, so an old value that was never set stays null here and is
		/// written to the target as null.
		/// </summary>
		private class TemporaryPropHolder
		{
			public long? BackedBytesOnTheLastRun { get; set; }
			public TimeSpan? BackupPeriod { get; set; }
			public bool? CheckForNewVersion { get; set; }
			public bool? CloseNotificationShown { get; set; }
			public string InstallId { get; set; }
			public DateTime? LastBackupAt { get; set; }
			public DateTime? LastVersionCheckTime { get; set; }
			public bool? MinimizeNotificationShown { get; set; }
			public DateTime? NextBackupAt { get; set; }
			public string SystemProp { get; set; }
			public TimeSpan? VersionCheckPeriod { get; set; }
			public ObservableCollection<IBackupDestination> BackupDestinations { get; set; }
		}

		protected IConfigStore configStore = null;

		/// <summary>
		/// Called after all old values have been read but before any of them are assigned. The
		/// target still holds its pre-conversion values at that point, including a null
		/// ConfigVersion.
		/// </summary>
		public abstract void SpecificConvertV1_V2(IConfigProps configV2);

		public void ConvertIfNecessary(IConfigProps configV2)
		{
			// Both conditions are needed. A target that already has a version, or an old store
			// with no destination, leaves the target untouched.
			if (!configV2.ConfigVersion.HasValue && Obsolete.ConfigProvider.Instance.BackupDestination_IsSet())
			{
				Logger.Trace("ConfigConverterBase.ConvertIfNecessary: configV2 version is not set, so convert config");
				Obsolete.ConfigProvider configV1 = Obsolete.ConfigProvider.Instance;
				TemporaryPropHolder props = new TemporaryPropHolder();

				// Each old getter throws InvalidOperationException when its key is empty, so every
				// read is guarded by its _IsSet check. A value that is present but fails to parse
				// throws out of this method before the target is changed.
				if (configV1.BackedBytesOnTheLastRun_IsSet())
				{
					props.BackedBytesOnTheLastRun = configV1.BackedBytesOnTheLastRun;
				}
				if(configV1.BackupDestination_IsSet()){
					var backupDestination = new LocalBackupDestination(0, configV1.BackupDestination, "Local Backup", true);
					props.BackupDestinations = new ObservableCollection<IBackupDestination>{ backupDestination };
				}
				if (configV1.BackupPeriod_IsSet())
				{
					props.BackupPeriod = configV1.BackupPeriod;
				}
				if (configV1.CheckForNewVersion_IsSet())
				{
					props.CheckForNewVersion = configV1.CheckForNewVersion;
				}
				if (configV1.CloseNotificationShown_IsSet())
				{
					props.CloseNotificationShown = configV1.CloseNotificationShown;
				}
				if (configV1.InstallId_IsSet())
				{
					props.InstallId = configV1.InstallId;
				}
				if (configV1.LastBackupAt_IsSet())
				{
					props.LastBackupAt = configV1.LastBackupAt;
				}
				if (configV1.LastVersionCheckTime_IsSet())
				{
					props.LastVersionCheckTime = configV1.LastVersionCheckTime;
				}
				if (configV1.MinimizeNotificationShown_IsSet())
				{
					props.MinimizeNotificationShown = configV1.MinimizeNotificationShown;
				}
				if (configV1.NextBackupAt_IsSet())
				{
					props.NextBackupAt = configV1.NextBackupAt;
				}
				if (configV1.SystemProp_IsSet())
				{
					props.SystemProp = configV1.SystemProp;
				}
				if (configV1.VersionCheckPeriod_IsSet())
				{
					props.VersionCheckPeriod = configV1.VersionCheckPeriod;
				}

                // Every old value has been read into props before this call, so the hook and the
                // base assignments below both see the same source data.
                SpecificConvertV1_V2(configV2);
                Logger.Trace("ConfigConverter.Convert: specific config converted, perform base one");

				// Unset old values are assigned as null and replace whatever the target held. The
				// BackupDestinations setter turns a null into an empty collection.
				configV2.BackedBytesOnTheLastRun = props.BackedBytesOnTheLastRun;
				configV2.BackupDestinations = props.BackupDestinations;
				configV2.BackupPeriod = props.BackupPeriod;
				configV2.CheckForNewVersion = props.CheckForNewVersion;
				configV2.CloseNotificationShown = props.CloseNotificationShown;
				configV2.InstallId = props.InstallId;
				configV2.LastBackupAt = props.LastBackupAt;
				configV2.LastVersionCheckTime = props.LastVersionCheckTime;
				configV2.MinimizeNotificationShown = props.MinimizeNotificationShown;
				configV2.NextBackupAt = props.NextBackupAt;
				configV2.SystemProp = props.SystemProp;
				configV2.VersionCheckPeriod = props.VersionCheckPeriod;
				configV2.ConfigVersion = 2;
				Logger.Trace("ConfigConverter.Convert: config conversion done");
			}
		}
	}
}
