/*
 * A user control with a login box and a masked password box that raises LoginEdited or
 * PasswordEdited when the user types. Text set through SetLogin or SetPassword raises neither
 * event, because the settingText flag mutes the TextChanged handlers while the text is written.
 * This keeps the presenter's two-way binding from looping.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Container.Views.Interfaces;

namespace BelnoBex {
	/// <summary>
	/// The account group of the Settings tab: login and a masked password.
	/// </summary>
	public class CustomSettingsView : UserControl, ICustomSettingsView {
		private Label loginLabel;
		private TextBox loginTextBox;
		private Label passwordLabel;
		private TextBox passwordTextBox;
		// Set while the presenter fills a box, so its own change is not reported back as an edit.
		private bool settingText = false;

		public event Action<string> LoginEdited;
		public event Action<string> PasswordEdited;

		public CustomSettingsView() {
			InitializeComponent();
		}

		public void SetDockStyle(DockStyle docStyle) {
			Dock = docStyle;
		}

		public void SetLogin(string login) {
			SetText(loginTextBox, login);
		}

		public void SetPassword(string password) {
			SetText(passwordTextBox, password);
		}

		private void SetText(TextBox textBox, string text) {
			// An edit comes back here through the configuration; the same text is left alone so
			// the caret stays where the user types.
			if (textBox.Text != (text ?? string.Empty)) {
				// TextChanged fires synchronously inside the assignment on the next line, so the
				// handlers see this flag set; it is cleared right after.
				settingText = true;
				textBox.Text = text;
				settingText = false;
			}
		}

		private void loginTextBox_TextChanged(object sender, EventArgs e) {
			if (!settingText) LoginEdited?.Invoke(loginTextBox.Text);
		}

		private void passwordTextBox_TextChanged(object sender, EventArgs e) {
			if (!settingText) PasswordEdited?.Invoke(passwordTextBox.Text);
		}

		private void InitializeComponent() {
			this.loginLabel = new Label();
			this.loginTextBox = new TextBox();
			this.passwordLabel = new Label();
			this.passwordTextBox = new TextBox();
			this.SuspendLayout();
			// 
			// loginLabel
			// 
			this.loginLabel.AutoSize = true;
			this.loginLabel.Location = new Point(6, 12);
			this.loginLabel.Name = "loginLabel";
			this.loginLabel.TabIndex = 0;
			this.loginLabel.Text = "Login:";
			// 
			// loginTextBox
			// 
			this.loginTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.loginTextBox.Location = new Point(104, 9);
			this.loginTextBox.Name = "loginTextBox";
			this.loginTextBox.Size = new Size(200, 20);
			this.loginTextBox.TabIndex = 1;
			this.loginTextBox.TextChanged += new EventHandler(this.loginTextBox_TextChanged);
			// 
			// passwordLabel
			// 
			this.passwordLabel.AutoSize = true;
			this.passwordLabel.Location = new Point(6, 41);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.TabIndex = 2;
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.passwordTextBox.Location = new Point(104, 38);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new Size(200, 20);
			this.passwordTextBox.TabIndex = 3;
			this.passwordTextBox.UseSystemPasswordChar = true;
			this.passwordTextBox.TextChanged += new EventHandler(this.passwordTextBox_TextChanged);
			// 
			// CustomSettingsView
			// 
			this.Controls.Add(this.loginLabel);
			this.Controls.Add(this.loginTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Name = "CustomSettingsView";
			this.Size = new Size(320, 70);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
