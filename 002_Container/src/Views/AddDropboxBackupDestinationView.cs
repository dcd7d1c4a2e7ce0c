// SHELL: to be replaced
using System;
using Container.StaticData;
using Container.Views.Interfaces;
namespace Container.Views
{
    public class AddDropboxBackupDestinationView : CommonView, IAddDropboxBackupDestinationView
    {
        public void Initialize(ITexts texts, object parentView, string dropboxFixedPath, string defaultDropboxChangeablePath) { }
        public event Action<DropboxBackupDestinationParams> BackupDestinationConfigured;
        public void ShowView(string defaultName) { }
        public event Action<AccessibilityTestArgs> TestAccessibility;
        public void SetConnectToDropboxButtonState(bool enabled) { }
        public event Action ConnectToDropbox;
    }
}
