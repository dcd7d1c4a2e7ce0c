/*
 * A small fixed-size information dialog: a bold header, a message built by appending text, and at
 * most one clickable link that is kept at the end of the message text. Clicking the link passes
 * the stored link text to WebLinksOpener, and OK closes the dialog.
 */
using Container.Properties;
using Container.Services.Config;
using Container.Views;
using System;
using System.Drawing;
using System.Windows.Forms;
using Utils;

namespace Container
{
    public class MessageBox2 : CommonView
    {
        private Button okButton;
        private LinkLabel messageLabel;
        private Label headerLabel;
        private string link = string.Empty;
        private System.ComponentModel.IContainer components = null;

        public MessageBox2()
        {
            InitializeComponent();
            // An empty link area means no part of the text is clickable until SetLink is called.
            this.messageLabel.LinkArea = new LinkArea(0, 0);
        }

        public void SetHeader(string text)
        {
            this.headerLabel.Text = text;
        }

        public void AddText(string text)
        {
            this.messageLabel.Text += text;
        }

        /// <summary>
        /// The link span starts at the current text length, so call it after the AddText calls;
        /// with 10 characters of text and a 20-character link the area is (10, 20).
        /// </summary>
        public void SetLink(string link)
        {
            this.messageLabel.LinkArea = new LinkArea(this.messageLabel.Text.Length, link.Length);
            this.messageLabel.Text += link;
            this.link = link;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void messageLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            WebLinksOpener.OpenLink(link);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.okButton = new Button();
            this.messageLabel = new LinkLabel();
            this.headerLabel = new Label();
            this.SuspendLayout();
            // 
            // okButton
            // 
            this.okButton.Location = new Point(153, 114);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new Point(22, 40);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new Size(345, 60);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(this.messageLabel_LinkClicked);
            // 
            // headerLabel
            // 
            this.headerLabel.AutoSize = true;
            this.headerLabel.Font = new Font("Tahoma", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.headerLabel.Location = new Point(21, 17);
            this.headerLabel.Name = "headerLabel";
            this.headerLabel.Size = new Size(41, 13);
            this.headerLabel.TabIndex = 2;
            this.headerLabel.Text = "label1";
            // 
            // MessageBox2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(379, 149);
            this.Controls.Add(this.headerLabel);
            this.Controls.Add(this.messageLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MessageBox2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Information";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
