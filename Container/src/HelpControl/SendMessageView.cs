/*
 * Gives the feedback and support dialogs their shared view methods: setting the header icon,
 * showing and closing the dialog, and three kinds of message. All three messages go through
 * ShowMessage. It builds a MessageBox2 from a header, the text before the link, an optional link
 * and the text after it. It hands the caption and this dialog to Initialize, shows the box and
 * disposes it afterwards.
 */
using Container.Views;
using System.Drawing;

namespace Container.HelpControl
{
    /// <summary>
    /// Base of the dialogs that send a message to the maker; their answers are shown in MessageBox2.
    /// </summary>
    public class SendMessageView : CommonView
    {
        public void SetHeaderIcon(Icon icon)
        {
            Icon = icon;
        }

        public void ShowView()
        {
            ShowView(true);
        }

        public void CloseView()
        {
            Close();
        }

        public void SuccessSend(string message)
        {
            ShowMessage("Thank you!", message, string.Empty, string.Empty, Text);
        }

        public void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption)
        {
            ShowMessage(headerText, textBeforeLink, onlineLink, textAfterLink, formCaption);
        }

        public void ShowValidationError(string headerText, string validationMessage, string validationCaption)
        {
            ShowMessage(headerText, validationMessage, string.Empty, string.Empty, validationCaption);
        }

        private void ShowMessage(string headerText, string textBeforeLink, string link, string textAfterLink, string caption)
        {
            using (MessageBox2 messageBox = new MessageBox2())
            {
                messageBox.SetHeader(headerText);
                messageBox.AddText(textBeforeLink);
                // The success and validation messages pass an empty link string, which adds no
                // link; the link must not be null, because Length is read here.
                if (link.Length > 0)
                {
                    messageBox.SetLink(link);
                }
                messageBox.AddText(textAfterLink);
                messageBox.Initialize(caption, this);
                messageBox.ShowView();
            }
        }
    }
}
