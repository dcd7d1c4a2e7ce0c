/*
 * Dialog, initialized with static data and a parent, that reports the chosen destination type
 * through an event.
 */
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;
using System;

namespace Container.Views.Interfaces
{
	public interface IAddBackupDestinationView : ICommonView
	{
		void Initialize(IStaticData staticData, object parentView);

		event Action<BackupDestinationType> BackupDestinationTypeSelected;
	}
}
