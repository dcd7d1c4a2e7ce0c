/*
 * A settings tab control with two panels. The upper panel holds a backup group with a period
 * drop-down and a destinations button. Setup fills the drop-down and, when given a group name,
 * docks a caller-supplied settings control in the lower panel. The control reports user actions
 * only through events: a chosen period as its text, and a button press with no value. The period
 * event cannot fire before Setup runs, because Setup attaches the combo box handler.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// The Settings tab: the backup period and the destinations button above, the product's own
    /// settings group below. MainForm sizes the split.
    /// </summary>
    public class SettingsView : UserControl, ISettingsView
    {
        /// <summary>
        /// Panel1 holds the backup group built in InitializeComponent; Panel2 stays empty unless
        /// Setup adds the custom settings box.
        /// </summary>
        public SplitContainer splitContainer1;
        private GroupBox backupGroupBox;
        private Label backupPeriodLabel;
        private ComboBox backupPeriodComboBox;
        private Button backupDestinationsButton;

        public event Action ShowBackupDestinationsRequested;
        public event Action<string> BackupPeriodChanged;

        public SettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The control argument is used only when a group name is given. It is added through a cast
        /// to Control, so it must also be a WinForms control to appear.
        /// </summary>
        public void Setup(List<string> backupPeriods, string currentBackupPeriod, string customSettingsGroupBoxName, ICustomSettingsView control)
        {
            backupPeriodComboBox.Items.AddRange(backupPeriods.ToArray());
            backupPeriodComboBox.SelectedItem = currentBackupPeriod;
            // Subscribed after the current period is chosen, so only later changes are reported.
            backupPeriodComboBox.SelectedIndexChanged += backupPeriodComboBox_SelectedIndexChanged;

            if (!string.IsNullOrEmpty(customSettingsGroupBoxName))
            {
                GroupBox customSettingsGroupBox = new GroupBox();
                customSettingsGroupBox.Name = "customSettingsGroupBox";
                customSettingsGroupBox.Text = customSettingsGroupBoxName;
                customSettingsGroupBox.Dock = DockStyle.Fill;
                customSettingsGroupBox.Controls.Add(control as Control);
                // Docking the control to fill, inside a group box that itself fills Panel2, makes
                // it take the whole lower panel.
                control.SetDockStyle(DockStyle.Fill);
                this.splitContainer1.Panel2.Controls.Add(customSettingsGroupBox);
            }
        }

        private void backupPeriodComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            Utils.Logger.Trace("SettingsView: backup period chosen: {0}", backupPeriodComboBox.SelectedItem);
            // The cast to string holds because Setup only ever fills the items from the list of
            // strings.
            BackupPeriodChanged?.Invoke((string)backupPeriodComboBox.SelectedItem);
        }

        private void backupDestinationsButton_Click(object sender, EventArgs e)
        {
            ShowBackupDestinationsRequested?.Invoke();
        }

        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.backupGroupBox = new GroupBox();
            this.backupPeriodLabel = new Label();
            this.backupPeriodComboBox = new ComboBox();
            this.backupDestinationsButton = new Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.backupGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            this.splitContainer1.Panel1.Controls.Add(this.backupGroupBox);
            this.splitContainer1.Size = new Size(450, 220);
            this.splitContainer1.SplitterDistance = 110;
            this.splitContainer1.TabIndex = 0;
            // 
            // backupGroupBox
            // 
            this.backupGroupBox.Controls.Add(this.backupPeriodLabel);
            this.backupGroupBox.Controls.Add(this.backupPeriodComboBox);
            this.backupGroupBox.Controls.Add(this.backupDestinationsButton);
            this.backupGroupBox.Dock = DockStyle.Fill;
            this.backupGroupBox.Name = "backupGroupBox";
            this.backupGroupBox.TabIndex = 0;
            this.backupGroupBox.TabStop = false;
            this.backupGroupBox.Text = "Backup";
            // 
            // backupPeriodLabel
            // 
            this.backupPeriodLabel.AutoSize = true;
            this.backupPeriodLabel.Location = new Point(6, 25);
            this.backupPeriodLabel.Name = "backupPeriodLabel";
            this.backupPeriodLabel.TabIndex = 0;
            this.backupPeriodLabel.Text = "Backup period:";
            // 
            // backupPeriodComboBox
            // 
            this.backupPeriodComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.backupPeriodComboBox.Location = new Point(110, 21);
            this.backupPeriodComboBox.Name = "backupPeriodComboBox";
            this.backupPeriodComboBox.Size = new Size(121, 21);
            this.backupPeriodComboBox.TabIndex = 1;
            // 
            // backupDestinationsButton
            // 
            this.backupDestinationsButton.Location = new Point(6, 55);
            this.backupDestinationsButton.Name = "backupDestinationsButton";
            this.backupDestinationsButton.Size = new Size(150, 23);
            this.backupDestinationsButton.TabIndex = 2;
            this.backupDestinationsButton.Text = "Backup destinations...";
            this.backupDestinationsButton.UseVisualStyleBackColor = true;
            this.backupDestinationsButton.Click += new EventHandler(this.backupDestinationsButton_Click);
            // 
            // SettingsView
            // 
            this.Controls.Add(this.splitContainer1);
            this.Name = "SettingsView";
            this.Size = new Size(450, 220);
            this.backupGroupBox.ResumeLayout(false);
            this.backupGroupBox.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
