/*
 * A fixed-size dialog with a multi-line feedback box, a status label and a Send button; clicking
 * the button raises Send, and the presenter reads the text through GetDetails. StartSendingState
 * disables the box and the button and shows "Sending...". StopSendingState enables them again and
 * clears the status, so the button cannot be clicked again while a send is in flight.
 */
using Container.Views;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Container.HelpControl.Feedback
{
    /// <summary>
    /// The feedback dialog. It only raises Send and shows what the presenter tells it.
    /// </summary>
    public class SendFeedbackView : SendMessageView, ISendFeedbackView
    {
        private Label feedbackLabel;
        private TextBox feedbackTextBox;
        private Label statusLabel;
        private Button sendButton;

        public event Action Send;

        public SendFeedbackView()
        {
            InitializeComponent();
            Initialize("Give Feedback", null);
        }

        public string GetDetails()
        {
            return feedbackTextBox.Text;
        }

        public void SetFormHeaderText(string text)
        {
            // Text is the window caption.
            Text = text;
        }

        public void SetFeedbackLabelText(string text)
        {
            feedbackLabel.Text = text;
        }

        public void StartSendingState()
        {
            feedbackTextBox.Enabled = false;
            sendButton.Enabled = false;
            statusLabel.Text = "Sending...";
        }

        public void StopSendingState()
        {
            feedbackTextBox.Enabled = true;
            sendButton.Enabled = true;
            statusLabel.Text = string.Empty;
        }

        private void sendButton_Click(object sender, EventArgs e)
        {
            Send?.Invoke();
        }

        private void InitializeComponent()
        {
            this.feedbackLabel = new Label();
            this.feedbackTextBox = new TextBox();
            this.statusLabel = new Label();
            this.sendButton = new Button();
            this.SuspendLayout();
            // 
            // feedbackLabel
            // 
            this.feedbackLabel.AutoSize = true;
            this.feedbackLabel.Location = new Point(12, 12);
            this.feedbackLabel.Name = "feedbackLabel";
            // 
            // feedbackTextBox
            // 
            this.feedbackTextBox.AcceptsReturn = true;
            this.feedbackTextBox.Location = new Point(15, 32);
            this.feedbackTextBox.Multiline = true;
            this.feedbackTextBox.Name = "feedbackTextBox";
            this.feedbackTextBox.ScrollBars = ScrollBars.Vertical;
            this.feedbackTextBox.Size = new Size(395, 180);
            this.feedbackTextBox.TabIndex = 0;
            // 
            // statusLabel
            // 
            this.statusLabel.AutoSize = true;
            this.statusLabel.Location = new Point(12, 227);
            this.statusLabel.Name = "statusLabel";
            // 
            // sendButton
            // 
            this.sendButton.Location = new Point(335, 222);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new Size(75, 23);
            this.sendButton.TabIndex = 1;
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = true;
            this.sendButton.Click += new EventHandler(this.sendButton_Click);
            // 
            // SendFeedbackView
            // 
            this.ClientSize = new Size(422, 257);
            this.Controls.Add(this.feedbackLabel);
            this.Controls.Add(this.feedbackTextBox);
            this.Controls.Add(this.statusLabel);
            this.Controls.Add(this.sendButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SendFeedbackView";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
