using Container.Views;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utils;

namespace Container.HelpControl
{
    public class HelpView : UserControl, IHelpView
    {
        private Button checkForUpdatesButton;
        private Label versionLabel;
        private Label nameLabel;
        private LinkLabel websiteLinkLabel;
        private Button getFeedbackButton;
        private Button createSupportTicketButton;
        private Button applyLicenseButton;
        private Label licenseTextLabel;
        private LinkLabel onlineHelpLink;
        private PictureBox aboutPagePictureBox;

        public event Action CreateSupportTicket;
        public event Action ProvideFeedback;
        public event Action InputLicense;
        /// <summary>
        /// Declared as Func&lt;Task&gt; rather than Action so that checkForUpdatesButton_Click can
        /// await the whole check before restoring the button.
        /// </summary>
        public event Func<Task> CheckVersion;

        public HelpView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Every control except the picture box is anchored to the right edge, so it keeps its
        /// distance from that side when the control is resized. The design-time texts are replaced
        /// by the Set methods.
        /// </summary>
        private void InitializeComponent()
        {
            this.checkForUpdatesButton = new System.Windows.Forms.Button();
            this.versionLabel = new System.Windows.Forms.Label();
            this.nameLabel = new System.Windows.Forms.Label();
            this.websiteLinkLabel = new System.Windows.Forms.LinkLabel();
            this.aboutPagePictureBox = new System.Windows.Forms.PictureBox();
            this.getFeedbackButton = new System.Windows.Forms.Button();
            this.createSupportTicketButton = new System.Windows.Forms.Button();
            this.applyLicenseButton = new System.Windows.Forms.Button();
            this.licenseTextLabel = new System.Windows.Forms.Label();
            this.onlineHelpLink = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.aboutPagePictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // checkForUpdatesButton
            // 
            this.checkForUpdatesButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.checkForUpdatesButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkForUpdatesButton.Location = new System.Drawing.Point(397, 179);
            this.checkForUpdatesButton.Margin = new System.Windows.Forms.Padding(0);
            this.checkForUpdatesButton.Name = "checkForUpdatesButton";
            this.checkForUpdatesButton.Size = new System.Drawing.Size(106, 21);
            this.checkForUpdatesButton.TabIndex = 17;
            this.checkForUpdatesButton.Text = "Check for Updates";
            this.checkForUpdatesButton.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.checkForUpdatesButton.UseVisualStyleBackColor = true;
            this.checkForUpdatesButton.Click += new System.EventHandler(this.checkForUpdatesButton_Click);
            // 
            // versionLabel
            // 
            this.versionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.versionLabel.Location = new System.Drawing.Point(203, 182);
            this.versionLabel.Name = "versionLabel";
            this.versionLabel.Size = new System.Drawing.Size(182, 14);
            this.versionLabel.TabIndex = 14;
            this.versionLabel.Text = "versionLabel";
            this.versionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // nameLabel
            // 
            this.nameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nameLabel.Location = new System.Drawing.Point(182, 232);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(203, 14);
            this.nameLabel.TabIndex = 13;
            this.nameLabel.Text = "nameLabel";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // websiteLinkLabel
            // 
            this.websiteLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.websiteLinkLabel.Location = new System.Drawing.Point(318, 231);
            this.websiteLinkLabel.Name = "websiteLinkLabel";
            this.websiteLinkLabel.Size = new System.Drawing.Size(185, 15);
            this.websiteLinkLabel.TabIndex = 12;
            this.websiteLinkLabel.TabStop = true;
            this.websiteLinkLabel.Text = "websiteLinkLabel";
            this.websiteLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.websiteLinkLabel.VisitedLinkColor = System.Drawing.Color.Blue;
            this.websiteLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.websiteLinkLabel_LinkClicked);
            // 
            // aboutPagePictureBox
            // 
            this.aboutPagePictureBox.Location = new System.Drawing.Point(15, 9);
            this.aboutPagePictureBox.Name = "aboutPagePictureBox";
            this.aboutPagePictureBox.Size = new System.Drawing.Size(65, 72);
            this.aboutPagePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.aboutPagePictureBox.TabIndex = 11;
            this.aboutPagePictureBox.TabStop = false;
            // 
            // getFeedbackButton
            // 
            this.getFeedbackButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.getFeedbackButton.Location = new System.Drawing.Point(397, 9);
            this.getFeedbackButton.Name = "getFeedbackButton";
            this.getFeedbackButton.Size = new System.Drawing.Size(106, 21);
            this.getFeedbackButton.TabIndex = 18;
            this.getFeedbackButton.Text = "Give Feedback";
            this.getFeedbackButton.UseVisualStyleBackColor = true;
            this.getFeedbackButton.Click += new System.EventHandler(this.getFeedbackButton_Click);
            // 
            // createSupportTicketButton
            // 
            this.createSupportTicketButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.createSupportTicketButton.Location = new System.Drawing.Point(285, 9);
            this.createSupportTicketButton.Name = "createSupportTicketButton";
            this.createSupportTicketButton.Size = new System.Drawing.Size(106, 21);
            this.createSupportTicketButton.TabIndex = 19;
            this.createSupportTicketButton.Text = "Get Support";
            this.createSupportTicketButton.UseVisualStyleBackColor = true;
            this.createSupportTicketButton.Click += new System.EventHandler(this.createSupportTicketButton_Click);
            // 
            // applyLicenseButton
            // 
            this.applyLicenseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.applyLicenseButton.Location = new System.Drawing.Point(397, 207);
            this.applyLicenseButton.Name = "applyLicenseButton";
            this.applyLicenseButton.Size = new System.Drawing.Size(106, 21);
            this.applyLicenseButton.TabIndex = 20;
            this.applyLicenseButton.Text = "sendButton";
            this.applyLicenseButton.UseVisualStyleBackColor = true;
            this.applyLicenseButton.Click += new System.EventHandler(this.applyLicenseButton_Click);
            // 
            // licenseTextLabel
            // 
            this.licenseTextLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.licenseTextLabel.Location = new System.Drawing.Point(15, 209);
            this.licenseTextLabel.Name = "licenseTextLabel";
            this.licenseTextLabel.Size = new System.Drawing.Size(370, 13);
            this.licenseTextLabel.TabIndex = 21;
            this.licenseTextLabel.Text = "label1";
            this.licenseTextLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // onlineHelpLink
            // 
            this.onlineHelpLink.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.onlineHelpLink.Location = new System.Drawing.Point(306, 33);
            this.onlineHelpLink.Name = "onlineHelpLink";
            this.onlineHelpLink.Size = new System.Drawing.Size(197, 13);
            this.onlineHelpLink.TabIndex = 22;
            this.onlineHelpLink.TabStop = true;
            this.onlineHelpLink.Text = "linkLabel1";
            this.onlineHelpLink.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.onlineHelpLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.onlineHelpLink_LinkClicked);
            // 
            // HelpView
            // 
            this.Controls.Add(this.onlineHelpLink);
            this.Controls.Add(this.licenseTextLabel);
            this.Controls.Add(this.applyLicenseButton);
            this.Controls.Add(this.createSupportTicketButton);
            this.Controls.Add(this.getFeedbackButton);
            this.Controls.Add(this.checkForUpdatesButton);
            this.Controls.Add(this.versionLabel);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.websiteLinkLabel);
            this.Controls.Add(this.aboutPagePictureBox);
            this.Name = "HelpView";
            this.Size = new System.Drawing.Size(514, 256);
            ((System.ComponentModel.ISupportInitialize)(this.aboutPagePictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public void SetCopyrightText(string copyrightText)
        {
            nameLabel.Text = copyrightText;
        }

        public void SetWebsiteLink(string text)
        {
            websiteLinkLabel.Text = text;
        }

        public void SetVersionText(string text)
        {
            versionLabel.Text = text;
        }

        public void SetLicenseText(string text)
        {
            licenseTextLabel.Text = text;
        }

        public void SetLogo(Bitmap bitmap)
        {
            aboutPagePictureBox.Image = bitmap;
        }

        /// <summary>
        /// Green marks a valid licence; red marks any other case.
        /// </summary>
        public void SetLicenseValidity(bool isValid)
        {
            if (isValid)
            {
                licenseTextLabel.ForeColor = Color.Green;
            }
            else
            {
                licenseTextLabel.ForeColor = Color.Red;
            }
        }

        public void SetInputLicenseKeyButtonText(string text)
        {
            applyLicenseButton.Text = text;
        }

        private void createSupportTicketButton_Click(object sender, EventArgs e)
        {
            // The click events are raised without a null check, so a presenter must subscribe to
            // each of them before the user can click.
            CreateSupportTicket.Invoke();
        }

        private void getFeedbackButton_Click(object sender, EventArgs e)
        {
            ProvideFeedback.Invoke();
        }

        private void applyLicenseButton_Click(object sender, EventArgs e)
        {
            InputLicense();
        }

        /// <summary>
        /// Declared async void because it is an event handler. The button is disabled and captioned
        /// "Checking..." while the check runs, so a second check cannot start until the first has
        /// finished.
        /// </summary>
        private async void checkForUpdatesButton_Click(object sender, EventArgs e)
        {
            string previousCaption = checkForUpdatesButton.Text;
            string checkingCaption = "Checking...";

            checkForUpdatesButton.Enabled = false;
            checkForUpdatesButton.Text = checkingCaption;

            await CheckVersion();

            checkForUpdatesButton.Text = previousCaption;
            checkForUpdatesButton.Enabled = true;
        }

        public void SetOnlineKBText(string text)
        {
            onlineHelpLink.Text = text;
        }

        private void onlineHelpLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenOnlineKB();
        }

        public event Action OpenOnlineKB;

        private void websiteLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenWebsiteLink();
        }

        public event Action OpenWebsiteLink;
    }
}
