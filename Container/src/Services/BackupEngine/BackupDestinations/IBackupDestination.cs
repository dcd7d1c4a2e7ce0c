/*
 * Common contract for every backup destination. It covers ID, type, name and enabled state marked
 * with DataMember, and change notification with a public raise method. It also includes an async
 * used-space query, an async sync command and a summary.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace Container.Services.BackupEngine.BackupDestinations
{
	public interface IBackupDestination : INotifyPropertyChanged
	{
		void RaisePropertyChanged(string propName);

		Task<long> GetBackupDestinationUsedSpaceBytesAsync();

		[DataMember]
		int ID { get; }

		[DataMember]
		BackupDestinationType Type { get; }

		[DataMember]
		string Name { get; set; }

		[DataMember]
		bool Enabled { get; set; }

		Task PerformDataSyncCommand(DataSyncCommand command);

		string Summary { get; }
	}
}
