// SHELL: to be replaced
using System;
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class AddBackupDestinationView : CommonView, IAddBackupDestinationView
    {
        public void Initialize(IStaticData staticData, object parentView) { }
        public event Action<BackupDestinationType> BackupDestinationTypeSelected;
    }
}
