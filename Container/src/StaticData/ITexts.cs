/*
 * User-visible strings for the whole application, plus two helpers: a lookup that maps an
 * exception to a friendly message, and a method that turns a DateTime into readable text.
 */
using System;

namespace Container.StaticData
{
	public interface ITexts
	{
		string BackupCompleteWaitingForTheNextBackup { get; }
		string WaitingForTheNextBackup { get; }
		string BackupInProgress { get; }
		string BackedOnTheLastRunF { get; }
		string UnknownBackedOnTheLastRun { get; }
		string CalculatingFreeSpaceOnDisk { get; }
		string FreeSpaceOnDiskF { get; }
		string TotalBytesCompletedNotAvailable { get; }
		string LastBackupAtNotPerformed { get; }
		string NextBackupAtNotAvailable { get; }
		string LicenseExpiredBackupIsNotPerformed { get; }
		string DefaultLocalBackupName { get; }
		string RemoveBackupDestinationConfirmationF { get; }
		string RemoveBackupDestinationConfirmationCaption { get; }
		string OKButton { get; }
		string AddButton { get; }
		string CancelButton { get; }
		string VerifyAccessCheckBox { get; }
		string TestNowButton { get; }
		string LocalBackupDestinationButton { get; }
		string DropboxBackupDestinationButton { get; }
		string CantFindFavouriteCloudProviderLabel { get; }
		string AddBackupDestinationHeaderText { get; }
		/// <summary>
		/// The Dropbox path is split into a fixed part and a default changeable part. The Dropbox
		/// add view's Initialize takes both parts as separate arguments.
		/// </summary>
		string DropboxFixedPath { get; }
		string DropboxDefaultChangeablePath { get; }
		string ConnectToDropboxHeaderForm { get; }
		string ConnectToDropboxButton { get; }
		string ConnectedToDropboxSuccess { get; }
		string AlreadyConnectedToDropboxButton { get; }
		string AddDropboxBackupDestinationFormHeader { get; }
		string DropboxBackupDestinationNameLabel { get; }
		string DropboxDefaultName { get; }
		string DropboxPathLabel { get; }
		string AccessibilityTesterHeaderForm { get; }
		string AccessibilityTestInProgress { get; }
		string AccessibilityTestSuccess { get; }
		string AccessibilityTestFailure { get; }

		/// <summary>
		/// Try-pattern signature: the returned bool says whether message holds a friendly text for
		/// the given exception.
		/// </summary>
		bool TryGetFriendlyMessageForException(Exception ex, out string message);

		string Humanize(DateTime dt);

		string AppName { get; }

		string CopyrightText { get; }

		string LicenseExpiredActionMessage { get; }

		string BalloonTitle { get; }

		string MainFormText { get; }

		string BalloonStillRunningText { get; }

		string CustomSettingsGroupBoxName { get; }
	}
}
