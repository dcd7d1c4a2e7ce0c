using System.Drawing;
using System.Windows.Forms;

namespace Container.StatusControl
{
    partial class StatusView
    {
        private Label lastBackupTextLabel;
        private Label nextBackupTextLabel;
        private Label statusTextLabel;
        private Label statusLabel;
        private Label nextBackupLabel;
        private Label lastBackupLabel;
        private Label completedTextLabel;
        private Label totalCompletedLabel;
        private GroupBox detailsGroupBox;
        private Label lastRunBackedLabel;
        private Label freeSpaceOnDiskLabel;
        private Button runNowButton;
        private GroupBox backupGroupBox;

        private void InitializeComponent()
        {
            this.backupGroupBox = new GroupBox();
            this.runNowButton = new Button();
            this.totalCompletedLabel = new Label();
            this.completedTextLabel = new Label();
            this.statusLabel = new Label();
            this.nextBackupLabel = new Label();
            this.lastBackupLabel = new Label();
            this.statusTextLabel = new Label();
            this.nextBackupTextLabel = new Label();
            this.lastBackupTextLabel = new Label();
            this.detailsGroupBox = new GroupBox();
            this.freeSpaceOnDiskLabel = new Label();
            this.lastRunBackedLabel = new Label();
            this.backupGroupBox.SuspendLayout();
            this.detailsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // backupGroupBox
            // 
            this.backupGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.backupGroupBox.Controls.Add(this.runNowButton);
            this.backupGroupBox.Controls.Add(this.totalCompletedLabel);
            this.backupGroupBox.Controls.Add(this.completedTextLabel);
            this.backupGroupBox.Controls.Add(this.statusLabel);
            this.backupGroupBox.Controls.Add(this.nextBackupLabel);
            this.backupGroupBox.Controls.Add(this.lastBackupLabel);
            this.backupGroupBox.Controls.Add(this.statusTextLabel);
            this.backupGroupBox.Controls.Add(this.nextBackupTextLabel);
            this.backupGroupBox.Controls.Add(this.lastBackupTextLabel);
            this.backupGroupBox.Location = new Point(0, 0);
            this.backupGroupBox.Name = "backupGroupBox";
            this.backupGroupBox.Size = new Size(432, 133);
            this.backupGroupBox.TabIndex = 0;
            this.backupGroupBox.TabStop = false;
            this.backupGroupBox.Text = "Backup";
            // 
            // runNowButton
            // 
            this.runNowButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.runNowButton.Location = new Point(351, 21);
            this.runNowButton.Name = "runNowButton";
            this.runNowButton.Size = new Size(75, 23);
            this.runNowButton.TabIndex = 8;
            this.runNowButton.Text = "Run Now";
            this.runNowButton.UseVisualStyleBackColor = true;
            // 
            // totalCompletedLabel
            // 
            this.totalCompletedLabel.AutoSize = true;
            this.totalCompletedLabel.Location = new Point(93, 52);
            this.totalCompletedLabel.Name = "totalCompletedLabel";
            this.totalCompletedLabel.Size = new Size(10, 13);
            this.totalCompletedLabel.TabIndex = 7;
            this.totalCompletedLabel.Text = "-";
            // 
            // completedTextLabel
            // 
            this.completedTextLabel.AutoSize = true;
            this.completedTextLabel.Location = new Point(15, 52);
            this.completedTextLabel.Name = "completedTextLabel";
            this.completedTextLabel.Size = new Size(60, 13);
            this.completedTextLabel.TabIndex = 6;
            this.completedTextLabel.Text = "Completed:";
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new Point(93, 26);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new Size(10, 13);
            this.statusLabel.TabIndex = 5;
            this.statusLabel.Text = "-";
            // 
            // nextBackupLabel
            // 
            this.nextBackupLabel.AutoSize = true;
            this.nextBackupLabel.Location = new Point(93, 104);
            this.nextBackupLabel.Name = "nextBackupLabel";
            this.nextBackupLabel.Size = new Size(10, 13);
            this.nextBackupLabel.TabIndex = 4;
            this.nextBackupLabel.Text = "-";
            // 
            // lastBackupLabel
            // 
            this.lastBackupLabel.AutoSize = true;
            this.lastBackupLabel.Location = new Point(93, 78);
            this.lastBackupLabel.Name = "lastBackupLabel";
            this.lastBackupLabel.Size = new Size(10, 13);
            this.lastBackupLabel.TabIndex = 3;
            this.lastBackupLabel.Text = "-";
            // 
            // statusTextLabel
            // 
            this.statusTextLabel.AutoSize = true;
            this.statusTextLabel.Location = new Point(15, 26);
            this.statusTextLabel.Name = "statusTextLabel";
            this.statusTextLabel.Size = new Size(40, 13);
            this.statusTextLabel.TabIndex = 2;
            this.statusTextLabel.Text = "Status:";
            // 
            // nextBackupTextLabel
            // 
            this.nextBackupTextLabel.AutoSize = true;
            this.nextBackupTextLabel.Location = new Point(15, 104);
            this.nextBackupTextLabel.Name = "nextBackupTextLabel";
            this.nextBackupTextLabel.Size = new Size(71, 13);
            this.nextBackupTextLabel.TabIndex = 1;
            this.nextBackupTextLabel.Text = "Next backup:";
            // 
            // lastBackupTextLabel
            // 
            this.lastBackupTextLabel.AutoSize = true;
            this.lastBackupTextLabel.Location = new Point(15, 78);
            this.lastBackupTextLabel.Name = "lastBackupTextLabel";
            this.lastBackupTextLabel.Size = new Size(69, 13);
            this.lastBackupTextLabel.TabIndex = 0;
            this.lastBackupTextLabel.Text = "Last backup:";
            // 
            // detailsGroupBox
            // 
            this.detailsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.detailsGroupBox.Controls.Add(this.freeSpaceOnDiskLabel);
            this.detailsGroupBox.Controls.Add(this.lastRunBackedLabel);
            this.detailsGroupBox.Location = new Point(0, 132);
            this.detailsGroupBox.Name = "detailsGroupBox";
            this.detailsGroupBox.Size = new Size(432, 100);
            this.detailsGroupBox.TabIndex = 1;
            this.detailsGroupBox.TabStop = false;
            this.detailsGroupBox.Text = "Details";
            // 
            // freeSpaceOnDiskLabel
            // 
            this.freeSpaceOnDiskLabel.AutoSize = true;
            this.freeSpaceOnDiskLabel.Location = new Point(15, 48);
            this.freeSpaceOnDiskLabel.Name = "freeSpaceOnDiskLabel";
            this.freeSpaceOnDiskLabel.Size = new Size(10, 13);
            this.freeSpaceOnDiskLabel.TabIndex = 1;
            this.freeSpaceOnDiskLabel.Text = "";
            // 
            // lastRunBackedLabel
            // 
            this.lastRunBackedLabel.AutoSize = true;
            this.lastRunBackedLabel.Location = new Point(15, 25);
            this.lastRunBackedLabel.Name = "lastRunBackedLabel";
            this.lastRunBackedLabel.Size = new Size(10, 13);
            this.lastRunBackedLabel.TabIndex = 0;
            this.lastRunBackedLabel.Text = "-";
            // 
            // StatusView
            // 
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.detailsGroupBox);
            this.Controls.Add(this.backupGroupBox);
            this.Name = "StatusView";
            this.Size = new Size(432, 232);
            this.backupGroupBox.ResumeLayout(false);
            this.backupGroupBox.PerformLayout();
            this.detailsGroupBox.ResumeLayout(false);
            this.detailsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
