/*
 * Connects a status model to a status view. The constructor subscribes to the model's events and
 * value changes; each handler turns the new value into display text and pushes it to the view, and
 * a Run Now request from the view is forwarded as a model event. Run reads the four values
 * straight from the model and feeds them through the same handlers, so the view shows them without
 * waiting for a change. Run leaves the status text and button alone. Every status line passes
 * through one helper that adds a trailing full stop.
 */
using System;
using Container.Models.Interfaces;
using Utils;

namespace Container.StatusControl
{
    class StatusPresenter : IRunnable
    {
        IStatusModel model = null;

        IStatusView view = null;

        public StatusPresenter(IStatusModel statusModel, IStatusView concreteView)
        {
            view = concreteView;
            model = statusModel;

            // A starting backup disables Run Now. Both completion branches and OperationsAllowed
            // enable it again; OperationsDisallowed disables it.
            model.BackupStarted.Fired += () => 
            {
                SystemStatusText sst = new SystemStatusText(model.Texts.BackupInProgress, SystemStatusText.SystemStatusType.OK);
                SetSystemStatusTextWithDotAtTheEnd(sst);
                view.SetButtonEnabled(false);
            };

            // A non-null exception means the backup failed. The text is the friendly message when
            // Texts maps the exception, and otherwise the exception's Message; a null value means
            // success.
            model.BackupCompleteResult.Changed += (ex) =>
            {
                if (ex != null)
                {
                    SystemStatusText sst;
                    string friendlyMessage;
                    sst = new SystemStatusText(model.Texts.TryGetFriendlyMessageForException(ex, out friendlyMessage) ? friendlyMessage : ex.Message, SystemStatusText.SystemStatusType.Error);                    
                    SetSystemStatusTextWithDotAtTheEnd(sst);
                    view.SetButtonEnabled(true);
                }
                else
                {
                    SystemStatusText sst = new SystemStatusText(model.Texts.BackupCompleteWaitingForTheNextBackup, SystemStatusText.SystemStatusType.OK);                    
                    SetSystemStatusTextWithDotAtTheEnd(sst);
                    view.SetButtonEnabled(true);
                }
            };

            model.LastBackupAt.Changed += (v) => OnLastBackupAtChanged(v);

            model.NextBackupAt.Changed += (v) => OnNextBackupAtChanged(v);

            model.BackedBytesOnTheLastRun.Changed += (v) => OnBackedBytesOnTheLastRunChanged(v);

            model.TotalBytesCompleted.Changed += (v) => OnTotalBytesCompletedChanged(v);

            model.OperationsDisallowed.Fired += () =>
            {
                SystemStatusText sst = new SystemStatusText(model.Texts.LicenseExpiredBackupIsNotPerformed, SystemStatusText.SystemStatusType.Error);
                SetSystemStatusTextWithDotAtTheEnd(sst);
                view.SetButtonEnabled(false);
            };

            model.OperationsAllowed.Fired += () =>
            {
                SystemStatusText sst = new SystemStatusText(model.Texts.WaitingForTheNextBackup, SystemStatusText.SystemStatusType.OK);
                SetSystemStatusTextWithDotAtTheEnd(sst);
                view.SetButtonEnabled(true);
            };

            view.RunNowRequired += () => model.RunNowRequired.Fire();
        }

        /// <summary>
        /// A null time means no backup has run yet and shows the not-performed text; otherwise the
        /// time is humanized, for example "3 hours ago".
        /// </summary>
        void OnLastBackupAtChanged(DateTime? v)
        {
            string lastBackupAtString = string.Empty;

            if (!v.HasValue)
            {
                lastBackupAtString = model.Texts.LastBackupAtNotPerformed;
            }
            else
            {
                lastBackupAtString = model.Texts.Humanize(v.Value);
            }

            view.SetLastBackupText(lastBackupAtString);
        }

        void OnNextBackupAtChanged(DateTime? v)
        {
            string nextBackupAtString = string.Empty;

            if (!v.HasValue)
            {
                nextBackupAtString = model.Texts.NextBackupAtNotAvailable;
            }
            else
            {
                nextBackupAtString = model.Texts.Humanize(v.Value);
            }

            view.SetNextBackupText(nextBackupAtString);
        }

        /// <summary>
        /// Example: 2048 fills BackedOnTheLastRunF's {0} with SizeUtils.SizeSuffix(2048)'s text;
        /// null shows "not available".
        /// </summary>
        void OnBackedBytesOnTheLastRunChanged(long? v)
        {
            if (v.HasValue)
            {
                view.SetBackedOnTheLastRunSize(string.Format(model.Texts.BackedOnTheLastRunF, SizeUtils.SizeSuffix(v.Value)));
            }
            else
            {
                view.SetBackedOnTheLastRunSize(model.Texts.UnknownBackedOnTheLastRun);
            }
        }

        void OnTotalBytesCompletedChanged(long? v)
        {
            if (v.HasValue)
            {
                view.SetCompletedSizeTotal(SizeUtils.SizeSuffix(v.Value));
            }
            else
            {
                view.SetCompletedSizeTotal(model.Texts.TotalBytesCompletedNotAvailable);
            }
        }

        public void Run()
        {
            PopulateView();
        }

        /// <summary>
        /// The four calls can run in any order, because each writes a different label.
        /// </summary>
        void PopulateView()
        {
            OnTotalBytesCompletedChanged(model.TotalBytesCompleted.Value);

            OnBackedBytesOnTheLastRunChanged(model.BackedBytesOnTheLastRun.Value);

            OnNextBackupAtChanged(model.NextBackupAt.Value);

            OnLastBackupAtChanged(model.LastBackupAt.Value);
        }

        /// <summary>
        /// Changes the passed object's Text before display. "Waiting for the next backup" becomes
        /// "Waiting for the next backup.", while "Backup in progress..." already ends in a full
        /// stop and stays unchanged. An empty message becomes ".".
        /// </summary>
        void SetSystemStatusTextWithDotAtTheEnd(SystemStatusText sst)
        {
            if (!sst.Text.EndsWith("."))
            {
                sst.Text += ".";
            }
            view.SetSystemStatusText(sst);
        }
    }
}
