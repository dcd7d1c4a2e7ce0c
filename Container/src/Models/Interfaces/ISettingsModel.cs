using System;

namespace Container.Models.Interfaces
{
	public interface ISettingsModelOut
	{
		TimeSpan GetCurrentBackupPeriod();
	}

	/// <summary>
	/// Joins both sides, so one object can serve view and presenter.
	/// </summary>
	public interface ISettingsModel : ISettingsModelIn, ISettingsModelOut
	{
		void ChangeBackupPeriod(TimeSpan newBackupPeriod);

		event Action<TimeSpan> BackupPeriodChanged;
	}
}

namespace Container.Models.Interfaces
{
	/// <summary>
	/// A period confirmed elsewhere comes back in through this side.
	/// </summary>
	public interface ISettingsModelIn
	{
		event Action<TimeSpan> BackupPeriodMod;

		void BackupPeriodModified(TimeSpan backupPeriod);
	}
}
