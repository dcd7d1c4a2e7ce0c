// SHELL: to be replaced
using System;
using System.Drawing;
using Container.Services.Config;
using Container.StaticData;
namespace Container.HelpControl.Feedback
{
    public class SendFeedbackModel { public SendFeedbackModel(string appName, Icon icon, IStaticData staticData, IConfigProps configProps) { } }
    public class SendFeedbackPresenter { public SendFeedbackPresenter(SendFeedbackModel model, ISendFeedbackView view) { } }
    public class SendFeedbackView : Container.Views.CommonView, ISendFeedbackView
    {
        public event Action Send;
        public string GetDetails() { return null; }
        public void ShowValidationError(string headerText, string validationMessage, string validationCaption) { }
        public void SetFormHeaderText(string text) { }
        public void SetFeedbackLabelText(string text) { }
        public void ShowView() { }
        public void CloseView() { }
        public void SuccessSend(string message) { }
        public void SetHeaderIcon(Icon icon) { }
        public void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption) { }
        public void StartSendingState() { }
        public void StopSendingState() { }
    }
}
