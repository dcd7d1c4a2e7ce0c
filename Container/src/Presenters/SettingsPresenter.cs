/*
 * Presents backup-period choices as fixed labels and converts between those labels and the
 * TimeSpan the settings model stores. The view is set up once with the label list and the current
 * period's label. The custom settings group name and view are added when a custom presenter is
 * given. Later label changes are converted back and passed to the model, and a request to show
 * destinations runs the injected presenter.
 */
using Container.Models.Interfaces;
using Container.Presenters.Interfaces;
using Container.Views.Interfaces;
using System;
using System.Collections.Generic;

namespace Container.Presenters
{
    public class SettingsPresenter
    {
        /// <summary>
        /// These labels serve both as display texts and as keys for the two converters below, so
        /// the list and both converters must change together.
        /// </summary>
        private const string OneDay = "1 day";
        private const string ThreeDays = "3 days";
        private const string OneWeek = "1 week";
        private const string TwoWeeks = "2 weeks";
        private const string OneMonth = "1 month";

        private ISettingsModelOut model = null;
        private ISettingsView view = null;

        private List<string> backupPeriods = new List<string>
        {
            OneDay,
            ThreeDays,
            OneWeek,
            TwoWeeks,
            OneMonth
        };

        public SettingsPresenter(ISettingsModel model, ISettingsView view, IRunnable backupDestinationsPresenter, ICustomSettingsPresenter customSettingsPresenter)
        {
            this.model = model;
            this.view = view;

            if (customSettingsPresenter != null)
            {
                this.view.Setup(backupPeriods, GetStringFromTimeSpan(this.model.GetCurrentBackupPeriod()), customSettingsPresenter.CustomSettingsModel.CustomSettingsGroupName, customSettingsPresenter.CustomSettingsView);
            }
            else
            {
                this.view.Setup(backupPeriods, GetStringFromTimeSpan(this.model.GetCurrentBackupPeriod()), string.Empty, null);
            }

            this.view.ShowBackupDestinationsRequested += () => backupDestinationsPresenter.Run();

            this.view.BackupPeriodChanged += (p) => model.ChangeBackupPeriod(GetTimeSpanFromText(p));
        }

        /// <summary>
        /// The label must match exactly; "2 weeks" gives 14 days, and any label outside the five
        /// throws InvalidOperationException. A month is taken as 30 days.
        /// </summary>
        private TimeSpan GetTimeSpanFromText(string text)
        {
            if (text == OneDay)
            {
                return TimeSpan.FromDays(1);
            }
            else if (text == ThreeDays)
            {
                return TimeSpan.FromDays(3);
            }
            else if (text == OneWeek)
            {
                return TimeSpan.FromDays(7);
            }
            else if (text == TwoWeeks)
            {
                return TimeSpan.FromDays(14);
            }
            else if (text == OneMonth)
            {
                return TimeSpan.FromDays(30);
            }
            else throw new InvalidOperationException(string.Format("Can't get TimeSpan from text: {0}", text));
        }

        /// <summary>
        /// Only the five exact spans map back. A stored period of 2 days, for example, makes this
        /// throw, and since this runs in the constructor, the presenter cannot be built.
        /// </summary>
        private string GetStringFromTimeSpan(TimeSpan ts)
        {
            if (ts == TimeSpan.FromDays(1))
            {
                return OneDay;
            }
            else if (ts == TimeSpan.FromDays(3))
            {
                return ThreeDays;
            }
            else if (ts == TimeSpan.FromDays(7))
            {
                return OneWeek;
            }
            else if (ts == TimeSpan.FromDays(14))
            {
                return TwoWeeks;
            }
            else if (ts == TimeSpan.FromDays(30))
            {
                return OneMonth;
            }
            else throw new InvalidOperationException(string.Format("Can't get stirng from TimeSpan: {0}", ts));
        }
    }
}
