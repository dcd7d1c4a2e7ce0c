/*
 * Dropbox add dialog, initialized with texts, a parent and both path parts. It raises events to
 * connect, to test access and to deliver the configured parameters, and its connect button state
 * can be toggled.
 */
using Container.StaticData;
using System;

namespace Container.Views.Interfaces
{
	public interface IAddDropboxBackupDestinationView : ICommonView
	{
		void Initialize(ITexts texts, object parentView, string dropboxFixedPath, string defaultDropboxChangeablePath);

		event Action<DropboxBackupDestinationParams> BackupDestinationConfigured;

		void ShowView(string defaultName);

		event Action<AccessibilityTestArgs> TestAccessibility;

		void SetConnectToDropboxButtonState(bool enabled);

		event Action ConnectToDropbox;
	}
}
