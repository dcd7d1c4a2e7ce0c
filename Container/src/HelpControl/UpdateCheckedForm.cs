/*
 * A fixed-size dialog that reports an update check result with a picture, a message and buttons.
 * Callers set the message and a window mode after construction. The mode decides whether the
 * Download button is visible and whether the other button reads OK or Cancel. Download opens the
 * stored link and then closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utils;

namespace Container.HelpControl
{
    public class UpdateCheckedForm : Container.Views.CommonView
    {
        private PictureBox mainPictureBox;
        private Label messageLabel;
        private Button OK_CancelButton;
        private Button downloadButton;
        /// <summary>
        /// The field starts as NoNewVersion, but the designer layout shows Cancel and a visible
        /// Download button until SetWindowMode is called.
        /// </summary>
        private UpdateCheckViewWindowMode windowMode =
            UpdateCheckViewWindowMode.NoNewVersion;
        private string downloadLink = string.Empty;

        public UpdateCheckedForm(string downloadLink, Icon headerIcon, Image mainPicture)
        {
            InitializeComponent();
            this.downloadLink = downloadLink;
            this.Icon = headerIcon;
            this.mainPictureBox.Image = mainPicture;
        }

        public void SetMessage(string message)
        {
            messageLabel.Text = message;
        }

        /// <summary>
        /// Any mode other than the two handled values leaves the buttons as they were.
        /// </summary>
        public void SetWindowMode(UpdateCheckViewWindowMode windowMode)
        {
            this.windowMode = windowMode;
            if (windowMode == UpdateCheckViewWindowMode.NewVersionAvailable)
            {
                this.OK_CancelButton.Text = "Cancel";
                this.downloadButton.Visible = true;
            }
            else if (windowMode == UpdateCheckViewWindowMode.NoNewVersion)
            {
                this.OK_CancelButton.Text = "OK";
                this.downloadButton.Visible = false;
            }
        }

        private void downloadButton_Click(object sender, EventArgs e)
        {
            WebLinksOpener.OpenLink(downloadLink);
            // Closes the form after the link opener returns.
            Close();
        }

        private void OK_CancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private System.ComponentModel.IContainer components =
            null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HelpPresenter replaces the design-time message through SetMessage before showing the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainPictureBox = new System.Windows.Forms.PictureBox();
            this.messageLabel = new System.Windows.Forms.Label();
            this.OK_CancelButton = new System.Windows.Forms.Button();
            this.downloadButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.mainPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.mainPictureBox.Location = new System.Drawing.Point(12, 12);
            this.mainPictureBox.Name = "pictureBox1";
            this.mainPictureBox.Size = new System.Drawing.Size(65, 72);
            this.mainPictureBox.TabIndex = 0;
            this.mainPictureBox.TabStop = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(94, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(319, 72);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "The new version 1.3.567 of Obladex for Evernote is available. Your version is 1" +
    "0.3.34. Do you want to download new version now?";
            // 
            // OK_CancelButton
            // 
            this.OK_CancelButton.Location = new System.Drawing.Point(338, 88);
            this.OK_CancelButton.Name = "OK_CancelButton";
            this.OK_CancelButton.Size = new System.Drawing.Size(75, 23);
            this.OK_CancelButton.TabIndex = 2;
            this.OK_CancelButton.Text = "Cancel";
            this.OK_CancelButton.UseVisualStyleBackColor = true;
            this.OK_CancelButton.Click += new System.EventHandler(this.OK_CancelButton_Click);
            // 
            // downloadButton
            // 
            this.downloadButton.Location = new System.Drawing.Point(247, 88);
            this.downloadButton.Name = "downloadButton";
            this.downloadButton.Size = new System.Drawing.Size(75, 23);
            this.downloadButton.TabIndex = 3;
            this.downloadButton.Text = "Download";
            this.downloadButton.UseVisualStyleBackColor = true;
            this.downloadButton.Click += new System.EventHandler(this.downloadButton_Click);
            // 
            // UpdateCheckedForm
            // 
            this.ClientSize = new System.Drawing.Size(425, 123);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.OK_CancelButton);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.mainPictureBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UpdateCheckedForm";
            this.Text = "Check for update";
            ((System.ComponentModel.ISupportInitialize)(this.mainPictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
