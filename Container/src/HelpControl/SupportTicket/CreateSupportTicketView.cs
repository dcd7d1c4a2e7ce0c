/*
 * Collects a support ticket's subject, details, name and email and hands each out through a
 * getter. Pressing Send, or Enter since the Send button is the form's accept button, only raises
 * Send. Between StartSendingState and StopSendingState every input and the button are disabled and
 * the status label reads "Sending...".
 */
using Container.Views;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Container.HelpControl.SupportTicket
{
    /// <summary>
    /// The support ticket dialog. It only raises Send and shows what the presenter tells it.
    /// </summary>
    public class CreateSupportTicketView : SendMessageView, ICreateSupportTicketView
    {
        private Label subjectLabel;
        private TextBox subjectTextBox;
        private Label detailsLabel;
        private TextBox detailsTextBox;
        private Label nameLabel;
        private TextBox nameTextBox;
        private Label emailLabel;
        private TextBox emailTextBox;
        private Label statusLabel;
        private Button sendButton;

        public event Action Send;

        public CreateSupportTicketView()
        {
            InitializeComponent();
            Initialize("Get Support", null);
        }

        /// <summary>
        /// Returns the box's text exactly as typed, untrimmed; it is an empty string when the box
        /// is left blank.
        /// </summary>
        public string GetSubject()
        {
            return subjectTextBox.Text;
        }

        public string GetDetails()
        {
            return detailsTextBox.Text;
        }

        public string GetName()
        {
            return nameTextBox.Text;
        }

        public string GetEmail()
        {
            return emailTextBox.Text;
        }

        public void StartSendingState()
        {
            SetInputEnabled(false);
            statusLabel.Text = "Sending...";
        }

        public void StopSendingState()
        {
            SetInputEnabled(true);
            statusLabel.Text = string.Empty;
        }

        /// <summary>
        /// One switch covers all four boxes and the button, so while a send runs nothing can be
        /// edited and a click cannot send again.
        /// </summary>
        private void SetInputEnabled(bool enabled)
        {
            subjectTextBox.Enabled = enabled;
            detailsTextBox.Enabled = enabled;
            nameTextBox.Enabled = enabled;
            emailTextBox.Enabled = enabled;
            sendButton.Enabled = enabled;
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            // With no subscriber the click does nothing.
            Send?.Invoke();
        }

        private void InitializeComponent()
        {
            this.subjectLabel = new Label();
            this.subjectTextBox = new TextBox();
            this.detailsLabel = new Label();
            this.detailsTextBox = new TextBox();
            this.nameLabel = new Label();
            this.nameTextBox = new TextBox();
            this.emailLabel = new Label();
            this.emailTextBox = new TextBox();
            this.statusLabel = new Label();
            this.sendButton = new Button();
            this.SuspendLayout();
            // 
            // subjectLabel
            // 
            this.subjectLabel.AutoSize = true;
            this.subjectLabel.Location = new Point(12, 15);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Text = "Subject:";
            // 
            // subjectTextBox
            // 
            this.subjectTextBox.Location = new Point(90, 12);
            this.subjectTextBox.Name = "subjectTextBox";
            this.subjectTextBox.Size = new Size(320, 20);
            this.subjectTextBox.TabIndex = 0;
            // 
            // detailsLabel
            // 
            this.detailsLabel.AutoSize = true;
            this.detailsLabel.Location = new Point(12, 41);
            this.detailsLabel.Name = "detailsLabel";
            this.detailsLabel.Text = "Details:";
            // 
            // detailsTextBox
            // 
            this.detailsTextBox.AcceptsReturn = true;
            this.detailsTextBox.Location = new Point(90, 38);
            this.detailsTextBox.Multiline = true;
            this.detailsTextBox.Name = "detailsTextBox";
            this.detailsTextBox.ScrollBars = ScrollBars.Vertical;
            this.detailsTextBox.Size = new Size(320, 150);
            this.detailsTextBox.TabIndex = 1;
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Location = new Point(12, 197);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Text = "Your name:";
            // 
            // nameTextBox
            // 
            this.nameTextBox.Location = new Point(90, 194);
            this.nameTextBox.Name = "nameTextBox";
            this.nameTextBox.Size = new Size(320, 20);
            this.nameTextBox.TabIndex = 2;
            // 
            // emailLabel
            // 
            this.emailLabel.AutoSize = true;
            this.emailLabel.Location = new Point(12, 223);
            this.emailLabel.Name = "emailLabel";
            this.emailLabel.Text = "Your email:";
            // 
            // emailTextBox
            // 
            this.emailTextBox.Location = new Point(90, 220);
            this.emailTextBox.Name = "emailTextBox";
            this.emailTextBox.Size = new Size(320, 20);
            this.emailTextBox.TabIndex = 3;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new Point(12, 255);
            this.statusLabel.Name = "statusLabel";
            // 
            // sendButton
            // 
            this.sendButton.Location = new Point(335, 250);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new Size(75, 23);
            this.sendButton.TabIndex = 4;
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new EventHandler(this.sendButton_Click);
            // 
            // CreateSupportTicketView
            // 
            this.AcceptButton = this.sendButton;
            this.ClientSize = new Size(422, 285);
            this.Controls.Add(this.subjectLabel);
            this.Controls.Add(this.subjectTextBox);
            this.Controls.Add(this.detailsLabel);
            this.Controls.Add(this.detailsTextBox);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.nameTextBox);
            this.Controls.Add(this.emailLabel);
            this.Controls.Add(this.emailTextBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.sendButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateSupportTicketView";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
