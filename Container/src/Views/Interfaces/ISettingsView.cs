/*
 * Settings panel that takes period labels as strings, the current period, a group name and a
 * custom control. It raises events for a changed period and for showing destinations.
 */
using Container.Services.BackupEngine.BackupDestinations;
using System.Collections.Generic;

namespace Container.Views.Interfaces
{
	public interface ISettingsView
	{
		void Setup(List<string> backupPeriods, string currentBackupPeriod, string customSettingsGroupBoxName, ICustomSettingsView control);

		event System.Action ShowBackupDestinationsRequested;

		event System.Action<string> BackupPeriodChanged;
	}
}
