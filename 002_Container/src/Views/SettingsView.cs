// SHELL: to be replaced
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class SettingsView : UserControl, ISettingsView
    {
        public SplitContainer splitContainer1 = new SplitContainer();
        public void Setup(List<string> backupPeriods, string currentBackupPeriod, string customSettingsGroupBoxName, ICustomSettingsView control) { }
        public event Action ShowBackupDestinationsRequested;
        public event Action<string> BackupPeriodChanged;
    }
}
