/*
 * Monitors one destination. Start takes the destination and the static data, Stop ends monitoring,
 * and results arrive through CalculationCompleted.
 */
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;
using System;
using System.Threading.Tasks;

namespace Container.Services.SpaceMonitor
{
	public interface ISpaceMonitor
	{
		event Action<CalculationCompletedArgs> CalculationCompleted;

		Task Start(IBackupDestination backupDestinationToMonitor, IStaticData staticData);

		void Stop();
	}
}
