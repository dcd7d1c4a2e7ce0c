/*
 * Holds persisted configuration as nullable properties, so an unset value can be told apart from a
 * default. It implements INotifyPropertyChanged. Some properties also have their own parameterless
 * event, among them backup times, byte counts, destinations, the backup period and the
 * version-check values.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Container.Services.Config
{
	public interface IConfigProps : INotifyPropertyChanged
	{
		int? ConfigVersion { get; set; }

		long? BackedBytesOnTheLastRun { get; set; }

		event Action BackedBytesOnTheLastRunChanged;

		DateTime? LastBackupAt { get; set; }

		event Action LastBackupAtChanged;

		DateTime? NextBackupAt { get; set; }

		event Action NextBackupAtChanged;

		long? TotalBytesCompleted { get; set; }

		event Action TotalBytesCompletedChanged;

		string SystemProp { get; set; }

		ObservableCollection<IBackupDestination> BackupDestinations { get; set; }

		event Action BackupDestinationsChanged;

		/// <summary>
		/// This is nullable, so a caller that reads Value, as SettingsModel does, depends on a
		/// period having been set.
		/// </summary>
		TimeSpan? BackupPeriod { get; set; }

		event Action BackupPeriodChanged;

		bool? CloseNotificationShown { get; set; }

		bool? MinimizeNotificationShown { get; set; }

		bool? CheckForNewVersion { get; set; }

		string InstallId { get; set; }

		DateTime? LastVersionCheckTime { get; set; }

		event Action LastVersionCheckTimeChanged;

		TimeSpan? VersionCheckPeriod { get; set; }

		event Action VersionCheckPeriodChanged;

		bool? FirstRunInitPerformed { get; set; }

		bool? UpdateToBetaVersion { get; set; }
	}
}
