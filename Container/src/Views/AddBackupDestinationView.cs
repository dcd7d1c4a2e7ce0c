/*
 * Lets the user pick Local or Dropbox as a new backup destination. A choice logs the type, closes
 * the dialog and raises BackupDestinationTypeSelected with it. Initialize sets the title, the
 * button and link texts and the cloud-provider link from static data, replacing the designer's
 * defaults.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.Services.BackupEngine.BackupDestinations;
using Container.StaticData;
using Container.Views.Interfaces;
using Utils;

namespace Container.Views
{
    /// <summary>
    /// Offers the destination types; choosing one closes the dialog and reports the type.
    /// </summary>
    public class AddBackupDestinationView : CommonView, IAddBackupDestinationView
    {
        private Button localButton;
        private Button dropboxButton;
        private LinkLabel cantFindLinkLabel;
        /// <summary>
        /// Set by Initialize and opened by the link label.
        /// </summary>
        private string enableCloudBackupLink = string.Empty;

        public event Action<BackupDestinationType> BackupDestinationTypeSelected;

        public AddBackupDestinationView()
        {
            InitializeComponent();
        }

        public void Initialize(IStaticData staticData, object parentView)
        {
            Initialize(staticData.Texts.AddBackupDestinationHeaderText, parentView);
            this.enableCloudBackupLink = staticData.EnableCloudBackupLink;
            this.localButton.Text = staticData.Texts.LocalBackupDestinationButton;
            this.dropboxButton.Text = staticData.Texts.DropboxBackupDestinationButton;
            this.cantFindLinkLabel.Text = staticData.Texts.CantFindFavouriteCloudProviderLabel;
        }

        /// <summary>
        /// Both buttons lead here, so every choice takes the same log, close and report path.
        /// </summary>
        private void SelectType(BackupDestinationType type)
        {
            Logger.Trace("AddBackupDestinationView: {0} chosen", type);
            // Hidden first, so the dialog of the chosen type does not open over this one.
            Close();
            Hide();
            // Raised last, after Close and Hide, so handlers run with this dialog already
            // dismissed.
            BackupDestinationTypeSelected?.Invoke(type);
        }

        private void localButton_Click(object sender, EventArgs e)
        {
            SelectType(BackupDestinationType.Local);
        }

        private void dropboxButton_Click(object sender, EventArgs e)
        {
            SelectType(BackupDestinationType.Dropbox);
        }

        private void cantFindLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The dialog stays open; following the link picks no type.
            WebLinksOpener.OpenLink(enableCloudBackupLink);
        }

        private void InitializeComponent()
        {
            this.localButton = new Button();
            this.dropboxButton = new Button();
            this.cantFindLinkLabel = new LinkLabel();
            this.SuspendLayout();
            // 
            // localButton
            // 
            this.localButton.Location = new Point(12, 12);
            this.localButton.Name = "localButton";
            this.localButton.Size = new Size(120, 40);
            this.localButton.TabIndex = 0;
            this.localButton.Text = "Local Backup";
            this.localButton.UseVisualStyleBackColor = true;
            this.localButton.Click += new EventHandler(this.localButton_Click);
            // 
            // dropboxButton
            // 
            this.dropboxButton.Location = new Point(142, 12);
            this.dropboxButton.Name = "dropboxButton";
            this.dropboxButton.Size = new Size(120, 40);
            this.dropboxButton.TabIndex = 1;
            this.dropboxButton.Text = "Dropbox";
            this.dropboxButton.UseVisualStyleBackColor = true;
            this.dropboxButton.Click += new EventHandler(this.dropboxButton_Click);
            // 
            // cantFindLinkLabel
            // 
            this.cantFindLinkLabel.AutoSize = true;
            this.cantFindLinkLabel.Location = new Point(12, 65);
            this.cantFindLinkLabel.Name = "cantFindLinkLabel";
            this.cantFindLinkLabel.TabIndex = 2;
            this.cantFindLinkLabel.TabStop = true;
            this.cantFindLinkLabel.Text = "Can't find your favourite cloud provider?";
            this.cantFindLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.cantFindLinkLabel_LinkClicked);
            // 
            // AddBackupDestinationView
            // 
            this.ClientSize = new Size(274, 90);
            this.Controls.Add(this.localButton);
            this.Controls.Add(this.dropboxButton);
            this.Controls.Add(this.cantFindLinkLabel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddBackupDestinationView";
            this.ShowInTaskbar = false;
            this.Text = "Add Backup Destination";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
