/*
 * Drives the feedback dialog. The constructor fills the view's icon, caption and prompt and
 * subscribes to Send. Each Send checks the text, puts the view into its sending state and awaits
 * the model. It then either shows the number and closes the view, or logs the error and offers the
 * online link.
 */
using System;
using Utils;

namespace Container.HelpControl.Feedback
{
    /// <summary>
    /// Refuses an empty text, sends the feedback through the model and reports the outcome in the
    /// view.
    /// </summary>
    public class SendFeedbackPresenter
    {
        private const string Caption = "Give Feedback";

        private SendFeedbackModel model;
        private ISendFeedbackView view;

        public SendFeedbackPresenter(SendFeedbackModel model, ISendFeedbackView view)
        {
            this.model = model;
            this.view = view;
            this.view.SetHeaderIcon(model.GetHeaderIcon());
            this.view.SetFormHeaderText(Caption);
            this.view.SetFeedbackLabelText($"Tell us what you think about {model.GetAppName()}:");
            this.view.Send += view_Send;
        }

        /// <summary>
        /// This is async void because it handles an event; the catch below keeps a failed send from
        /// escaping it.
        /// </summary>
        private async void view_Send()
        {
            // Text made only of whitespace counts as empty and never reaches the model.
            if (string.IsNullOrWhiteSpace(view.GetDetails()))
            {
                view.ShowValidationError("The feedback can't be sent.", "Please write your feedback.", Caption);
                return;
            }

            view.StartSendingState();
            try
            {
                int feedbackNumber = await model.SendFeedback(view.GetDetails());
                view.StopSendingState();
                view.SuccessSend($"Your feedback #{feedbackNumber} has been sent.");
                view.CloseView();
            }
            catch (Exception ex)
            {
                Logger.Error("SendFeedbackPresenter.view_Send: sending failed: {0}", ex.ToString());
                view.StopSendingState();
                view.ShowFailureSend("The feedback could not be sent.",
                    "Please give it online: ", model.GetOnlineSendLink(), ".", Caption);
            }
        }
    }
}
