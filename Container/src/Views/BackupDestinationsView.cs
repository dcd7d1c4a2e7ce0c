/*
 * Shows each backup destination as a row holding its name and summary, and keeps the destination
 * object in the row's Tag so Remove can hand it back. Adding and removing are left to handlers of
 * AddBackupDestination and RemoveBackupDestination. The rows change only when
 * SetBackupDestinations is called again.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// The list of destinations with their summaries; Remove asks for confirmation first.
    /// </summary>
    public class BackupDestinationsView : CommonView, IBackupDestinationsView
    {
        private ListView destinationsListView;
        private ColumnHeader nameColumnHeader;
        private ColumnHeader summaryColumnHeader;
        private Button addButton;
        private Button removeButton;
        private Button closeButton;
        /// <summary>
        /// A format string whose {0} receives the name of the destination being removed.
        /// </summary>
        private string confirmationF = null;
        private string caption = null;

        public event Action<IBackupDestination> RemoveBackupDestination;
        public event Action AddBackupDestination;

        public BackupDestinationsView(string confirmationF, string caption)
        {
            InitializeComponent();
            this.confirmationF = confirmationF;
            this.caption = caption;
        }

        /// <summary>
        /// Clears the list and rebuilds it, so calling this again after an add or remove replaces
        /// the old rows; an empty collection leaves the list empty.
        /// </summary>
        public void SetBackupDestinations(ReadOnlyCollection<IBackupDestination> backupDestinations)
        {
            destinationsListView.Items.Clear();
            foreach (IBackupDestination destination in backupDestinations)
            {
                ListViewItem item = new ListViewItem(new string[] { destination.Name, destination.Summary });
                // The Tag is what removeButton_Click reads back, so the row and the destination
                // stay paired.
                item.Tag = destination;
                destinationsListView.Items.Add(item);
            }
        }

        public void ShowView()
        {
            ShowView(true);
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            AddBackupDestination?.Invoke();
        }

        private void removeButton_Click(object sender, EventArgs e)
        {
            // With no row selected, Remove does nothing.
            if (destinationsListView.SelectedItems.Count == 0)
            {
                return;
            }

            // MultiSelect is off, so at most one item is selected and index 0 is that item.
            IBackupDestination destination = (IBackupDestination)destinationsListView.SelectedItems[0].Tag;
            // The event is raised only on Yes; No leaves everything as it was.
            if (MessageBox.Show(this, string.Format(confirmationF, destination.Name), caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Utils.Logger.Trace("BackupDestinationsView: removing {0}", destination.Name);
                RemoveBackupDestination?.Invoke(destination);
            }
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// HideSelection is off, so the chosen row stays highlighted while the confirmation box has
        /// focus.
        /// </summary>
        private void InitializeComponent()
        {
            this.destinationsListView = new ListView();
            this.nameColumnHeader = new ColumnHeader();
            this.summaryColumnHeader = new ColumnHeader();
            this.addButton = new Button();
            this.removeButton = new Button();
            this.closeButton = new Button();
            this.SuspendLayout();
            // 
            // destinationsListView
            // 
            this.destinationsListView.Columns.AddRange(new ColumnHeader[] { this.nameColumnHeader, this.summaryColumnHeader });
            this.destinationsListView.FullRowSelect = true;
            this.destinationsListView.HideSelection = false;
            this.destinationsListView.Location = new Point(12, 12);
            this.destinationsListView.MultiSelect = false;
            this.destinationsListView.Name = "destinationsListView";
            this.destinationsListView.Size = new Size(400, 180);
            this.destinationsListView.TabIndex = 0;
            this.destinationsListView.View = View.Details;
            // 
            // nameColumnHeader
            // 
            this.nameColumnHeader.Text = "Name";
            this.nameColumnHeader.Width = 130;
            // 
            // summaryColumnHeader
            // 
            this.summaryColumnHeader.Text = "Destination";
            this.summaryColumnHeader.Width = 265;
            // 
            // addButton
            // 
            this.addButton.Location = new Point(12, 202);
            this.addButton.Name = "addButton";
            this.addButton.Size = new Size(75, 23);
            this.addButton.TabIndex = 1;
            this.addButton.Text = "Add";
            this.addButton.UseVisualStyleBackColor = true;
            this.addButton.Click += new EventHandler(this.addButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new Point(93, 202);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new Size(75, 23);
            this.removeButton.TabIndex = 2;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new EventHandler(this.removeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.Location = new Point(337, 202);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 23);
            this.closeButton.TabIndex = 3;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // BackupDestinationsView
            // 
            this.ClientSize = new Size(424, 237);
            this.Controls.Add(this.destinationsListView);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.closeButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackupDestinationsView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Backup Destinations";
            this.ResumeLayout(false);
        }
    }
}
