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
