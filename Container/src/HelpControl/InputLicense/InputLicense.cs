/*
 * The licence key dialog, in three parts. The view raises KeyInserted on OK, or on Enter because
 * OK is the accept button. The presenter trims the key and refuses an empty one, and the model
 * passes the key to the licence controller. A null answer closes the dialog; any other string is
 * shown as an error and the dialog stays open for another try. Cancel or Esc closes it, and the
 * Buy now link opens the URL given to the view.
 */
using Container.Views;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Utils;

namespace Container.HelpControl.InputLicense
{
    /// <summary>
    /// Hands the key to the licence controller, which asks the licence server.
    /// </summary>
    public class InputLicenseModel
    {
        private LicenseController licenseController;

        public InputLicenseModel(LicenseController licenseController)
        {
            this.licenseController = licenseController;
        }

        /// <summary>
        /// Null when the key was accepted, otherwise the reason it was refused.
        /// </summary>
        public Task<string> ApplyKeyAsync(string key)
        {
            return licenseController.ApplyKeyAsync(key);
        }
    }

    class InputLicensePresenter
    {
        private InputLicenseModel model;
        private IInputLicenseView view;

        public InputLicensePresenter(InputLicenseModel model, IInputLicenseView view)
        {
            this.model = model;
            this.view = view;
            this.view.KeyInserted += view_KeyInserted;
        }

        private async void view_KeyInserted()
        {
            // Trimmed so that a key pasted with spaces or a newline is sent clean; a key of only
            // spaces counts as empty.
            string key = view.Key.Trim();

            if (key.Length == 0)
            {
                view.ShowError("Please enter your license key.");
                return;
            }

            string error = await model.ApplyKeyAsync(key);

            if (error == null)
            {
                view.CloseView();
            }
            else
            {
                view.ShowError(error);
            }
        }
    }

    /// <summary>
    /// The licence key dialog. It only raises KeyInserted and shows what the presenter tells it.
    /// </summary>
    class InputLicenseView : CommonView, IInputLicenseView
    {
        private Label keyLabel;
        private TextBox keyTextBox;
        private LinkLabel buyNowLinkLabel;
        private Button okButton;
        private Button cancelButton;
        /// <summary>
        /// Set after InitializeComponent and read only when the link is clicked.
        /// </summary>
        private string buyNowUrl;

        public event Action KeyInserted;

        public InputLicenseView(string buyNowUrl)
        {
            InitializeComponent();
            Initialize("Apply License", null);
            this.buyNowUrl = buyNowUrl;
        }

        public string Key
        {
            // Returns the raw text; the presenter does the trimming.
            get { return keyTextBox.Text; }
        }

        public void ShowView()
        {
            ShowView(true);
        }

        public void CloseView()
        {
            Close();
        }

        public void ShowError(string message)
        {
            // Uses the dialog as owner and its caption as the message box title.
            MessageBox.Show(this, message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            KeyInserted?.Invoke();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void buyNowLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WebLinksOpener.OpenLink(buyNowUrl);
        }

        private void InitializeComponent()
        {
            this.keyLabel = new Label();
            this.keyTextBox = new TextBox();
            this.buyNowLinkLabel = new LinkLabel();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // keyLabel
            // 
            this.keyLabel.AutoSize = true;
            this.keyLabel.Location = new Point(12, 15);
            this.keyLabel.Name = "keyLabel";
            this.keyLabel.Text = "License key:";
            // 
            // keyTextBox
            // 
            this.keyTextBox.Location = new Point(90, 12);
            this.keyTextBox.Name = "keyTextBox";
            this.keyTextBox.Size = new Size(320, 20);
            this.keyTextBox.TabIndex = 0;
            // 
            // buyNowLinkLabel
            // 
            this.buyNowLinkLabel.AutoSize = true;
            this.buyNowLinkLabel.Location = new Point(12, 50);
            this.buyNowLinkLabel.Name = "buyNowLinkLabel";
            this.buyNowLinkLabel.TabIndex = 3;
            this.buyNowLinkLabel.TabStop = true;
            this.buyNowLinkLabel.Text = "Buy now";
            this.buyNowLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.buyNowLinkLabel_LinkClicked);
            // 
            // okButton
            // 
            this.okButton.Location = new Point(254, 45);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(335, 45);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // InputLicenseView
            // 
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new Size(422, 80);
            this.Controls.Add(this.keyLabel);
            this.Controls.Add(this.keyTextBox);
            this.Controls.Add(this.buyNowLinkLabel);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "InputLicenseView";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
