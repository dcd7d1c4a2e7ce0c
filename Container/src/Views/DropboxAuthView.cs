/*
 * Connects to Dropbox through the code flow. Each time the window becomes visible, it clears the
 * code box and opens the Dropbox authorization page for the app key in the browser. OK trims the
 * pasted code and exchanges it with ProcessCodeFlowAsync. On success it raises AuthCompleted with
 * the access token, confirms and closes; on failure it logs, warns and stays open for another try.
 * Initialize must run first to set the key and texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.StaticData;
using Container.Views.Interfaces;
using Dropbox.Api;
using Utils;

namespace Container.Views
{
    /// <summary>
    /// Opens Dropbox's sign-in page in the browser each time it is shown and takes the code that
    /// the page gives; OK exchanges it for an access token. A sign-in that fails or is closed
    /// raises nothing.
    /// </summary>
    public class DropboxAuthView : CommonView, IDropboxAuthView
    {
        private Label instructionLabel;
        private TextBox codeTextBox;
        private Button okButton;
        private ITexts texts = null;
        private string apiKey = null;

        public event Action<string> AuthCompleted;

        public DropboxAuthView()
        {
            InitializeComponent();
        }

        public void Initialize(object parent, IStaticData staticData)
        {
            this.texts = staticData.Texts;
            this.apiKey = staticData.DropboxApiKey;
            Initialize(texts.ConnectToDropboxHeaderForm, parent);
            this.okButton.Text = texts.OKButton;
        }

        /// <summary>
        /// OnVisibleChanged also fires on hide, so the page is opened only when the window turns
        /// visible.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            if (Visible)
            {
                codeTextBox.Text = string.Empty;
                string link = DropboxOAuth2Helper.GetAuthorizeUri(apiKey).ToString();
                Logger.Trace("DropboxAuthView: opening {0}", link);
                WebLinksOpener.OpenLink(link);
            }
        }

        private async void okButton_Click(object sender, EventArgs e)
        {
            string token = null;

            try
            {
                // Trim drops spaces picked up when pasting. Any exception from the exchange,
                // including one for an empty code, lands in the catch.
                token = (await DropboxOAuth2Helper.ProcessCodeFlowAsync(codeTextBox.Text.Trim(), apiKey)).AccessToken;
            }
            catch (Exception ex)
            {
                Logger.Warn("DropboxAuthView: sign-in failed: {0}", ex.Message);
                MessageBox.Show(this, "Could not connect to Dropbox. Please sign in on the page that opened and paste the code it gives.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Logger.Trace("DropboxAuthView: connected");
            // Raised before the success box, so the handler runs before the user dismisses the
            // message.
            AuthCompleted?.Invoke(token);
            MessageBox.Show(this, texts.ConnectedToDropboxSuccess, Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Closing ends the showing; the next showing clears the code box and opens the page
            // again.
            Close();
        }

        private void InitializeComponent()
        {
            this.instructionLabel = new Label();
            this.codeTextBox = new TextBox();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // instructionLabel
            // 
            this.instructionLabel.Location = new Point(12, 12);
            this.instructionLabel.Name = "instructionLabel";
            this.instructionLabel.Size = new Size(348, 30);
            this.instructionLabel.TabIndex = 0;
            this.instructionLabel.Text = "Sign in to Dropbox on the page opened in your browser, allow access and paste the code it gives here:";
            // 
            // codeTextBox
            // 
            this.codeTextBox.Location = new Point(12, 50);
            this.codeTextBox.Name = "codeTextBox";
            this.codeTextBox.Size = new Size(267, 20);
            this.codeTextBox.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(285, 48);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // DropboxAuthView
            // 
            this.AcceptButton = this.okButton;
            this.ClientSize = new Size(372, 85);
            this.Controls.Add(this.instructionLabel);
            this.Controls.Add(this.codeTextBox);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DropboxAuthView";
            this.ShowInTaskbar = false;
            this.Text = "Connect to Dropbox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
