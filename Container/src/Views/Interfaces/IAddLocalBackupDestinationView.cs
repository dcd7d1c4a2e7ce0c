/*
 * Local add dialog. BackupDestinationConfigured passes two strings, and TestAccessibility asks for
 * a check.
 */
namespace Container.Views.Interfaces
{
	public interface IAddLocalBackupDestinationView
	{
		event System.Action<string, string> BackupDestinationConfigured;

		event System.Action<AccessibilityTestArgs> TestAccessibility;

		void ShowView(string defaultName);
	}
}
