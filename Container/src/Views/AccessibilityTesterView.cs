/*
 * Reports an accessibility test's progress and outcome in a single label. ShowTestInProgress shows
 * the window the first time and disables OK. ShowTestSuccess or ShowTestFailure then sets the
 * result and enables OK again. Initialize has to run first, because every message is read from its
 * texts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.StaticData;
using Container.Views.Interfaces;

namespace Container.Views
{
    /// <summary>
    /// Shown without a dialog loop over the dialog that asked for the test, so that dialog's
    /// await goes on; OK hides it once the result is shown.
    /// </summary>
    public class AccessibilityTesterView : CommonView, IAccessibilityTesterView
    {
        private Label messageLabel;
        private Button okButton;
        private ITexts texts = null;

        public AccessibilityTesterView()
        {
            InitializeComponent();
        }

        public void Initialize(object parentObject, ITexts texts)
        {
            this.texts = texts;
            // The title comes from the texts; the parent object is passed through to the base
            // class.
            Initialize(texts.AccessibilityTesterHeaderForm, parentObject);
        }

        public void ShowTestInProgress()
        {
            messageLabel.Text = texts.AccessibilityTestInProgress;
            okButton.Enabled = false;
            // A repeated test while the window is already up only changes the text.
            if (!Visible)
            {
                ShowView(false);
            }
        }

        public void ShowTestSuccess()
        {
            messageLabel.Text = texts.AccessibilityTestSuccess;
            okButton.Enabled = true;
        }

        public void ShowTestFailure()
        {
            messageLabel.Text = texts.AccessibilityTestFailure;
            okButton.Enabled = true;
        }

        public void HideView()
        {
            Hide();
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.messageLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new Point(12, 12);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(260, 40);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(105, 60);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // AccessibilityTesterView
            // 
            this.ClientSize = new Size(284, 95);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AccessibilityTesterView";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }
    }
}
