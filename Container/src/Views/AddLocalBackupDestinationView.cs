/*
 * Collects a name and a local folder for a new backup destination; the folder can be typed or
 * picked in a folder browser. Test Now and OK both refuse blank input and then send an
 * AccessibilityTestArgs through TestAccessibility, awaiting the Result the handler sets. When the
 * verify box is ticked, OK goes on only if that result is true. It then raises
 * BackupDestinationConfigured with the name and path and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// Name and folder of a new local destination. Created once and shown again for every add;
    /// with the verify box ticked, OK adds only after a passing accessibility test.
    /// </summary>
    public class AddLocalBackupDestinationView : CommonView, IAddLocalBackupDestinationView
    {
        private Label nameLabel;
        private TextBox nameTextBox;
        private Label pathLabel;
        private TextBox pathTextBox;
        private Button browseButton;
        private Button testNowButton;
        private CheckBox verifyAccessCheckBox;
        private Button okButton;
        private Button cancelButton;
        private FolderBrowserDialog folderBrowserDialog;

        public event Action<string, string> BackupDestinationConfigured;
        public event Action<AccessibilityTestArgs> TestAccessibility;

        public AddLocalBackupDestinationView()
        {
            InitializeComponent();
        }

        public void ShowView(string defaultName)
        {
            nameTextBox.Text = defaultName;
            // The path is cleared on every showing, while the name starts from the caller's
            // default.
            pathTextBox.Text = string.Empty;
            ShowView(true);
        }

        /// <summary>
        /// The same message is shown whichever field is blank.
        /// </summary>
        private bool IsFilled(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                MessageBox.Show(this, "Please enter the name and the path of the backup destination.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            return true;
        }

        private async System.Threading.Tasks.Task<bool> TestAsync(bool hideOnSuccess)
        {
            // RemotePath carries the local folder exactly as typed.
            AccessibilityTestArgs args = new AccessibilityTestArgs { RemotePath = pathTextBox.Text, HideOnSuccess = hideOnSuccess };
            TestAccessibility?.Invoke(args);
            return await args.Result;
        }

        private async void testNowButton_Click(object sender, EventArgs e)
        {
            // The test needs only the path, so the name may still be blank here.
            if (!IsFilled(pathTextBox.Text))
            {
                return;
            }

            await TestAsync(false);
        }

        private async void okButton_Click(object sender, EventArgs e)
        {
            // Short-circuits, so a blank name gives one message and the path is not checked.
            if (!IsFilled(nameTextBox.Text) || !IsFilled(pathTextBox.Text))
            {
                return;
            }

            // A failed test keeps the dialog open with both fields as entered.
            if (verifyAccessCheckBox.Checked && !await TestAsync(true))
            {
                return;
            }

            Utils.Logger.Trace("AddLocalBackupDestinationView: adding {0}: {1}", nameTextBox.Text, pathTextBox.Text);
            BackupDestinationConfigured?.Invoke(nameTextBox.Text, pathTextBox.Text);
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            // The browser opens at the typed path; cancelling it leaves the text unchanged.
            folderBrowserDialog.SelectedPath = pathTextBox.Text;
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                pathTextBox.Text = folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The verify box starts ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.pathLabel = new Label();
            this.pathTextBox = new TextBox();
            this.browseButton = new Button();
            this.testNowButton = new Button();
            this.verifyAccessCheckBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.folderBrowserDialog = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(12, 15);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.TabIndex = 0;
            this.nameLabel.Text = "Name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new Point(60, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(300, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new Point(12, 44);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.TabIndex = 2;
            this.pathLabel.Text = "Path:";
            // 
            // pathTextBox
            // 
            this.pathTextBox.Location = new Point(60, 41);
            this.pathTextBox.Name = "pathTextBox";
            this.pathTextBox.Size = new Size(264, 20);
            this.pathTextBox.TabIndex = 3;
            // 
            // browseButton
            // 
            this.browseButton.Location = new Point(330, 40);
            this.browseButton.Name = "browseButton";
            this.browseButton.Size = new Size(30, 22);
            this.browseButton.TabIndex = 4;
            this.browseButton.Text = "...";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new EventHandler(this.browseButton_Click);
            // 
            // testNowButton
            // 
            this.testNowButton.Location = new Point(60, 70);
            this.testNowButton.Name = "testNowButton";
            this.testNowButton.Size = new Size(75, 23);
            this.testNowButton.TabIndex = 5;
            this.testNowButton.Text = "Test Now";
            this.testNowButton.UseVisualStyleBackColor = true;
            this.testNowButton.Click += new EventHandler(this.testNowButton_Click);
            // 
            // verifyAccessCheckBox
            // 
            this.verifyAccessCheckBox.AutoSize = true;
            this.verifyAccessCheckBox.Checked = true;
            this.verifyAccessCheckBox.CheckState = CheckState.Checked;
            this.verifyAccessCheckBox.Location = new Point(12, 110);
            this.verifyAccessCheckBox.Name = "verifyAccessCheckBox";
            this.verifyAccessCheckBox.TabIndex = 6;
            this.verifyAccessCheckBox.Text = "Verify access upon clicking 'OK'";
            this.verifyAccessCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(204, 135);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 7;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(285, 135);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 8;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // AddLocalBackupDestinationView
            // 
            this.ClientSize = new Size(372, 170);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.pathTextBox);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.testNowButton);
            this.Controls.Add(this.verifyAccessCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddLocalBackupDestinationView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Local Backup Destination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
