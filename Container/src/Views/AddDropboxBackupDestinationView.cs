/*
 * Collects a name and a Dropbox path for a new backup destination, the path being a fixed prefix
 * shown read-only plus a part the user can edit. Initialize has to run before ShowView, because it
 * stores the texts and the prefix that ShowView, SetConnectToDropboxButtonState and
 * FullDropboxPath read. Connecting is left to the handler of ConnectToDropbox, which reports back
 * through SetConnectToDropboxButtonState; the connected flag that call sets gates both Test Now
 * and OK. Tests go out through TestAccessibility, and the view awaits the Result of the args it
 * sent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.StaticData;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// Name and Dropbox folder of a new Dropbox destination: the fixed part of the path is shown,
    /// the rest can be changed. Created once and shown again for every add; adding needs a
    /// connection first, and with the verify box ticked, a passing accessibility test.
    /// </summary>
    public class AddDropboxBackupDestinationView : CommonView, IAddDropboxBackupDestinationView
    {
        private Label nameLabel;
        private TextBox nameTextBox;
        private Label pathLabel;
        private TextBox fixedPathTextBox;
        private TextBox changeablePathTextBox;
        private Button connectButton;
        private Button testNowButton;
        private CheckBox verifyAccessCheckBox;
        private Button okButton;
        private Button cancelButton;
        private ITexts texts = null;
        private string dropboxFixedPath = null;
        private string defaultDropboxChangeablePath = null;
        /// <summary>
        /// The inverse of the connect button's enabled state. ShowView sets it to false, and it
        /// becomes true only when SetConnectToDropboxButtonState(false) is called.
        /// </summary>
        private bool connected = false;

        public event Action<DropboxBackupDestinationParams> BackupDestinationConfigured;
        public event Action<AccessibilityTestArgs> TestAccessibility;
        public event Action ConnectToDropbox;

        public AddDropboxBackupDestinationView()
        {
            InitializeComponent();
        }

        public void Initialize(ITexts texts, object parentView, string dropboxFixedPath, string defaultDropboxChangeablePath)
        {
            this.texts = texts;
            this.dropboxFixedPath = dropboxFixedPath;
            this.defaultDropboxChangeablePath = defaultDropboxChangeablePath;
            Initialize(texts.AddDropboxBackupDestinationFormHeader, parentView);
            this.nameLabel.Text = texts.DropboxBackupDestinationNameLabel;
            this.pathLabel.Text = texts.DropboxPathLabel;
            // The prefix is shown wrapped in slashes, in the same form that FullDropboxPath
            // builds, so a fixed path of "Backups" displays as "/Backups/".
            this.fixedPathTextBox.Text = "/" + dropboxFixedPath + "/";
            this.testNowButton.Text = texts.TestNowButton;
            this.verifyAccessCheckBox.Text = texts.VerifyAccessCheckBox;
            this.okButton.Text = texts.OKButton;
            this.cancelButton.Text = texts.CancelButton;
        }

        public void ShowView(string defaultName)
        {
            nameTextBox.Text = defaultName;
            changeablePathTextBox.Text = defaultDropboxChangeablePath;
            // Every showing starts out not connected, so a connection from an earlier showing is
            // not assumed.
            SetConnectToDropboxButtonState(true);
            // Shown as a modal dialog, so this call returns only after the window closes.
            ShowView(true);
        }

        public void SetConnectToDropboxButtonState(bool enabled)
        {
            // An enabled button means not connected. Passing false disables the button, switches
            // it to the already-connected text and lets Test Now and OK through.
            connected = !enabled;
            connectButton.Enabled = enabled;
            connectButton.Text = enabled ? texts.ConnectToDropboxButton : texts.AlreadyConnectedToDropboxButton;
        }

        /// <summary>
        /// Rebuilt from the current text on every read. For example, fixed "Backups" with
        /// changeable "pc1" gives "/Backups/pc1", and an empty changeable part gives "/Backups/".
        /// </summary>
        private string FullDropboxPath => "/" + dropboxFixedPath + "/" + changeablePathTextBox.Text;

        /// <summary>
        /// Returns the flag, and warns the user first when it is false.
        /// </summary>
        private bool IsConnected()
        {
            if (!connected)
            {
                MessageBox.Show(this, "Please connect to Dropbox first.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            return connected;
        }

        private async System.Threading.Tasks.Task<bool> TestAsync(bool hideOnSuccess)
        {
            // hideOnSuccess is passed through unchanged: OK passes true and Test Now passes false.
            AccessibilityTestArgs args = new AccessibilityTestArgs { RemotePath = FullDropboxPath, HideOnSuccess = hideOnSuccess };
            TestAccessibility?.Invoke(args);
            // Awaits whatever task the handler stored in Result.
            return await args.Result;
        }

        private void connectButton_Click(object sender, EventArgs e)
        {
            ConnectToDropbox?.Invoke();
        }

        private async void testNowButton_Click(object sender, EventArgs e)
        {
            if (!IsConnected())
            {
                return;
            }

            await TestAsync(false);
        }

        private async void okButton_Click(object sender, EventArgs e)
        {
            // The name is checked before the connection, so a blank name gets its own message.
            if (string.IsNullOrWhiteSpace(nameTextBox.Text))
            {
                MessageBox.Show(this, "Please enter the name of the backup destination.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (!IsConnected())
            {
                return;
            }

            // With the box ticked, a failed test keeps the dialog open with its input intact; with
            // it unticked, no test is run.
            if (verifyAccessCheckBox.Checked && !await TestAsync(true))
            {
                return;
            }

            Utils.Logger.Trace("AddDropboxBackupDestinationView: adding {0}: {1}", nameTextBox.Text, FullDropboxPath);
            // Sends the path computed at this moment, so any edits made during the test are
            // included.
            BackupDestinationConfigured?.Invoke(new DropboxBackupDestinationParams { FullDropboxPath = FullDropboxPath, Name = nameTextBox.Text });
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The label and button texts set here are replaced by Initialize. The verify box starts
        /// ticked.
        /// </summary>
        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.pathLabel = new Label();
            this.fixedPathTextBox = new TextBox();
            this.changeablePathTextBox = new TextBox();
            this.connectButton = new Button();
            this.testNowButton = new Button();
            this.verifyAccessCheckBox = new CheckBox();
            this.okButton = new Button();
            this.cancelButton = new Button();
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
            this.nameTextBox.Location = new Point(96, 12);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(264, 20);
            this.nameTextBox.TabIndex = 1;
            // 
            // pathLabel
            // 
            this.pathLabel.AutoSize = true;
            this.pathLabel.Location = new Point(12, 44);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.TabIndex = 2;
            this.pathLabel.Text = "Dropbox path:";
            // 
            // fixedPathTextBox
            // 
            this.fixedPathTextBox.Location = new Point(96, 41);
            this.fixedPathTextBox.Name = "fixedPathTextBox";
            this.fixedPathTextBox.ReadOnly = true;
            this.fixedPathTextBox.Size = new Size(80, 20);
            this.fixedPathTextBox.TabIndex = 3;
            this.fixedPathTextBox.TabStop = false;
            // 
            // changeablePathTextBox
            // 
            this.changeablePathTextBox.Location = new Point(180, 41);
            this.changeablePathTextBox.Name = "changeablePathTextBox";
            this.changeablePathTextBox.Size = new Size(180, 20);
            this.changeablePathTextBox.TabIndex = 4;
            // 
            // connectButton
            // 
            this.connectButton.Location = new Point(96, 70);
            this.connectButton.Name = "connectButton";
            this.connectButton.Size = new Size(130, 23);
            this.connectButton.TabIndex = 5;
            this.connectButton.Text = "Connect";
            this.connectButton.UseVisualStyleBackColor = true;
            this.connectButton.Click += new EventHandler(this.connectButton_Click);
            // 
            // testNowButton
            // 
            this.testNowButton.Location = new Point(232, 70);
            this.testNowButton.Name = "testNowButton";
            this.testNowButton.Size = new Size(75, 23);
            this.testNowButton.TabIndex = 6;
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
            this.verifyAccessCheckBox.TabIndex = 7;
            this.verifyAccessCheckBox.Text = "Verify access upon clicking 'OK'";
            this.verifyAccessCheckBox.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(204, 135);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 8;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(285, 135);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 9;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // AddDropboxBackupDestinationView
            // 
            this.ClientSize = new Size(372, 170);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.fixedPathTextBox);
            this.Controls.Add(this.changeablePathTextBox);
            this.Controls.Add(this.connectButton);
            this.Controls.Add(this.testNowButton);
            this.Controls.Add(this.verifyAccessCheckBox);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddDropboxBackupDestinationView";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add Dropbox Backup Destination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
