/*
 * Windows Forms control that implements the status view. Its setters write straight into the
 * designer's labels and button, and a Run Now click raises RunNowRequired and awaits the returned
 * task. It keeps no state beyond its controls.
 */
using System;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Drawing;

namespace Container.StatusControl
{
    public partial class StatusView : UserControl, IStatusView
    {       
        public StatusView()
        {
            InitializeComponent();

            // With several subscribers, invoking this Func<Task> event runs each of them but
            // awaits only the task returned by the last one.
            runNowButton.Click += async (object o, EventArgs e) =>
            {
                await RunNowRequired();
            };
        }

        #region IStatusView implementation

        public event Func<Task> RunNowRequired;

        /// <summary>
        /// The status type picks the label colour: green for OK and red for Error. Any other enum
        /// value throws before the text is set, so the label keeps its previous text and colour.
        /// </summary>
        public void SetSystemStatusText(SystemStatusText systemStatus)
        {
            if (systemStatus.Type == SystemStatusText.SystemStatusType.OK)
            {
                statusLabel.ForeColor = Color.Green;
            }
            else if (systemStatus.Type == SystemStatusText.SystemStatusType.Error)
            {
                statusLabel.ForeColor = Color.Red;
            }
            else
            {
                throw new InvalidOperationException(string.Format("StatusView.SetSystemStatusText: unknown systemStatus: {0}", systemStatus));
            }

            statusLabel.Text = systemStatus.Text;
        }

        public void SetNextBackupText(string nextBackupText)
        {
            nextBackupLabel.Text = nextBackupText;
        }

        public void SetLastBackupText(string lastBackupText)
        {
            lastBackupLabel.Text = lastBackupText;
        }

        public void SetCompletedSizeTotal(string sizeText)
        {
            totalCompletedLabel.Text = sizeText;
        }

        public void SetBackedOnTheLastRunSize(string sizeText)
        {
            lastRunBackedLabel.Text = sizeText;
        }

        public void SetFreeOnDiskSize(string sizeText)
        {
            freeSpaceOnDiskLabel.Text = sizeText;
        }

        public void SetButtonEnabled(bool enabled)
        {
            runNowButton.Enabled = enabled;
        }
        #endregion       
    }
}
