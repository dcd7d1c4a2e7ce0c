/*
 * Abstract base that supplies English interface strings through fixed getters. Derived classes add
 * only AppName, the changeable Dropbox path and the custom settings group box name. Several
 * strings are built from AppName on every read. Names ending in F are composite format templates
 * with one {0} placeholder for string.Format. The class also turns dates into relative English
 * phrases and maps known exceptions to user-facing messages.
 */
using System;
using System.Globalization;

namespace Container.StaticData
{
    public abstract class Texts : ITexts
    {
        public string AccessibilityTesterHeaderForm
        {
            get
            {
                return "Accessibility Test";
            }
        }

        public string AccessibilityTestFailure
        {
            get
            {
                return "Destination is not accessible.";
            }
        }

        public string AccessibilityTestInProgress
        {
            get
            {
                return "Accessibility test in progress...";
            }
        }

        public string AccessibilityTestSuccess
        {
            get
            {
                return "Destination is accessible.";
            }
        }

        public string AddBackupDestinationHeaderText
        {
            get
            {
                return "Add Backup Destination";
            }
        }

        public string AddButton
        {
            get
            {
                return "Add";
            }
        }

        public string AddDropboxBackupDestinationFormHeader
        {
            get
            {
                return "Add Dropbox Backup Destination";
            }
        }

        public string AlreadyConnectedToDropboxButton
        {
            get
            {
                return "Already connected";
            }
        }

        public string CancelButton
        {
            get
            {
                return "Cancel";
            }
        }

        public string ConnectedToDropboxSuccess
        {
            get
            {
                return "You have successfully connected to Dropbox. Press \"OK\" to continue.";
            }
        }

        public string ConnectToDropboxButton
        {
            get
            {
                return "Connect";
            }
        }

        public string ConnectToDropboxHeaderForm
        {
            get
            {
                return "Connect to Dropbox";
            }
        }

        public string DefaultLocalBackupName
        {
            get
            {
                return "My Local Backup";
            }
        }

        public string DropboxBackupDestinationButton
        {
            get
            {
                return "Dropbox";
            }
        }

        public string DropboxBackupDestinationNameLabel
        {
            get
            {
                return "Name:";
            }
        }

        public abstract string DropboxDefaultChangeablePath { get; }

        public string DropboxDefaultName
        {
            get
            {
                return "My Dropbox";
            }
        }

        public string DropboxFixedPath
        {
            get
            {
                return "Obladex";
            }
        }

        public string DropboxPathLabel
        {
            get
            {
                return "Dropbox path:";
            }
        }

        public string LocalBackupDestinationButton
        {
            get
            {
                return "Local Backup";
            }
        }

        public string OKButton
        {
            get
            {
                return "OK";
            }
        }

        public string RemoveBackupDestinationConfirmationCaption
        {
            get
            {
                return "Confirmation";
            }
        }

        /// <summary>
        /// Template for string.Format: a destination named My Dropbox gives "Are you sure to remove
        /// "My Dropbox"?".
        /// </summary>
        public string RemoveBackupDestinationConfirmationF
        {
            get
            {
                return "Are you sure to remove \"{0}\"?";
            }
        }

        public string TestNowButton
        {
            get
            {
                return "Test Now";
            }
        }

        public string VerifyAccessCheckBox
        {
            get
            {
                return "Verify access upon clicking 'OK'";
            }
        }

        public string CantFindFavouriteCloudProviderLabel
        {
            get
            {
                return "Can't find your favourite cloud provider?";
            }
        }   

        /// <summary>
        /// Has no trailing full stop; StatusPresenter adds one before display, giving "Backup
        /// complete. Waiting for the next backup.".
        /// </summary>
        public string BackupCompleteWaitingForTheNextBackup
        {
            get
            {
                return "Backup complete. Waiting for the next backup";
            }
        }

        public string WaitingForTheNextBackup
        {
            get
            {
                return "Waiting for the next backup";
            }
        }

        /// <summary>
        /// Its ellipsis already ends in a full stop, so StatusPresenter shows it unchanged.
        /// </summary>
        public string BackupInProgress
        {
            get
            {
                return "Backup in progress...";
            }
        }

        /// <summary>
        /// StatusPresenter fills {0} with the size text that SizeUtils.SizeSuffix makes from the
        /// last run's byte count.
        /// </summary>
        public string BackedOnTheLastRunF
        {
            get
            {
                return "{0} backed up on the last run";
            }
        }

        /// <summary>
        /// Shown as an error status when the model disallows operations; it already ends in a full
        /// stop.
        /// </summary>
        public string LicenseExpiredBackupIsNotPerformed
        {
            get
            {
                return "License expired, backup is not performed.";
            }
        }

        /// <summary>
        /// StatusPresenter shows this when the last run's byte count is null.
        /// </summary>
        public string UnknownBackedOnTheLastRun
        {
            get
            {
                return "not available";
            }
        }

        /// <summary>
        /// StatusPresenter shows this when the model has no last backup time.
        /// </summary>
        public string LastBackupAtNotPerformed
        {
            get
            {
                return "not performed";
            }
        }

        public string CalculatingFreeSpaceOnDisk
        {
            get
            {
                return "calculating...";
            }
        }

        /// <summary>
        /// StatusPresenter shows this when the next backup time is null.
        /// </summary>
        public string NextBackupAtNotAvailable
        {
            get
            {
                return "not available";
            }
        }

        /// <summary>
        /// Template for string.Format that takes the free-space text in {0}.
        /// </summary>
        public string FreeSpaceOnDiskF
        {
            get
            {
                return "{0} free space on the disk";
            }
        }

        /// <summary>
        /// StatusPresenter shows this when the total of completed bytes is null.
        /// </summary>
        public string TotalBytesCompletedNotAvailable
        {
            get
            {
                return "not available";
            }
        }

        public string CopyrightText
        {
            get
            {
                return AppName + " © Obladex";
            }
        }

        public string LicenseExpiredActionMessage
        {
            get
            {
                return "Backup is not performed";
            }
        }

        public abstract string AppName { get; }

        public string BalloonTitle
        {
            // BalloonTitle, MainFormText and BalloonStillRunningText all derive from AppName, so
            // changing AppName in a derived class changes the window title and both balloon texts
            // together.
            get
            {
                return AppName;
            }
        }

        public string MainFormText
        {
            get
            {
                return AppName;
            }
        }

        public string BalloonStillRunningText
        {
            get
            {
                return AppName + " is still running!";
            }
        }

        public abstract string CustomSettingsGroupBoxName { get; }

        public string Humanize(DateTime dt)
        {
            // Passing utcDate false makes dt count as local time, compared against the current
            // local time. The fixed en-US culture keeps the output English whatever the thread
            // culture is. For example, a time two hours in the past reads "2 hours ago".
            return Humanizer.DateHumanizeExtensions.Humanize(dt, false, null, new CultureInfo("en-US"));
        }

        /// <summary>
        /// Returns true with a connection message only for WebException and its subclasses. Any
        /// other exception returns false with an empty message, so callers fall back to the
        /// exception's own text. Virtual, so derived texts can add more mappings.
        /// </summary>
        public virtual bool TryGetFriendlyMessageForException(Exception ex, out string message)
        {
            bool result = true;

            message = string.Empty;
            
            if (ex is System.Net.WebException)
            {
                message = "Unable to connect to Internet. Please check your connection.";
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
