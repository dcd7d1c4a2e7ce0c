// SHELL: to be replaced
using System;
using System.Drawing;
namespace Container.HelpControl.SupportTicket
{
    public class CreateSupportTicketPresenter { public CreateSupportTicketPresenter(CreateSupportTicketModel model, ICreateSupportTicketView view) { } }
    public class CreateSupportTicketView : Container.Views.CommonView, ICreateSupportTicketView
    {
        public event Action Send;
        public string GetSubject() { return null; }
        public string GetDetails() { return null; }
        public string GetName() { return null; }
        public string GetEmail() { return null; }
        public void SetHeaderIcon(Icon icon) { }
        public void ShowView() { }
        public void CloseView() { }
        public void SuccessSend(string message) { }
        public void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption) { }
        public void ShowValidationError(string headerText, string validationMessage, string validationCaption) { }
        public void StartSendingState() { }
        public void StopSendingState() { }
    }
}
