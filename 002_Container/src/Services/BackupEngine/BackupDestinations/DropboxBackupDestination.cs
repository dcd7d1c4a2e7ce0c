// SHELL: to be replaced
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading.Tasks;
namespace Container.Services.BackupEngine.BackupDestinations
{
    [DataContract(Namespace = "")]
    public class DropboxBackupDestination : IBackupDestination
    {
        public DropboxBackupDestination(string fullPath, int id, BackupDestinationType type, string name, string accessToken, bool enabled) { }
        public event PropertyChangedEventHandler PropertyChanged;
        public void RaisePropertyChanged(string propName) { }
        public Task<long> GetBackupDesinationUsedSpaceBytesAsync() { throw new NotImplementedException(); }
        public int ID { get; }
        public BackupDestinationType Type { get; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public Task PerformDataSyncCommand(DataSyncCommand command) { throw new NotImplementedException(); }
        public string Summary { get; }
    }
}
