// SHELL: to be replaced
using System;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class AddLocalBackupDestinationView : CommonView, IAddLocalBackupDestinationView
    {
        public event Action<string, string> BackupDestinationConfigured;
        public event Action<AccessibilityTestArgs> TestAccessibility;
        public void ShowView(string defaultName) { }
    }
}
