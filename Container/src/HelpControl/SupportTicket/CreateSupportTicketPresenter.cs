/*
 * Drives the support ticket dialog in the same way as the feedback dialog. The constructor sets
 * the icon and subscribes to Send. Each Send validates the fields, puts the view into its sending
 * state and awaits the model. It then either shows the ticket number and closes the view, or logs
 * the error and offers the online link. Nothing is sent while any field fails validation.
 */
using System;
using System.Net.Mail;
using Utils;

namespace Container.HelpControl.SupportTicket
{
    /// <summary>
    /// Checks the form, sends the ticket through the model and reports the outcome in the view.
    /// </summary>
    public class CreateSupportTicketPresenter
    {
        private const string Caption = "Get Support";

        private CreateSupportTicketModel model;
        private ICreateSupportTicketView view;

        public CreateSupportTicketPresenter(CreateSupportTicketModel model, ICreateSupportTicketView view)
        {
            this.model = model;
            this.view = view;
            this.view.SetHeaderIcon(model.GetHeaderIcon());
            this.view.Send += view_Send;
        }

        private async void view_Send()
        {
            string validationMessage = Validate();
            if (validationMessage != null)
            {
                view.ShowValidationError("The support ticket can't be sent.", validationMessage, Caption);
                return;
            }

            view.StartSendingState();
            try
            {
                // The four fields are read again here, untrimmed, so the model gets exactly what
                // was typed.
                int ticketNumber = await model.CreateSupportTicket(view.GetSubject(), view.GetDetails(), view.GetName(), view.GetEmail());
                view.StopSendingState();
                view.SuccessSend($"Your support ticket #{ticketNumber} has been sent. We will answer you by email.");
                view.CloseView();
            }
            catch (Exception ex)
            {
                Logger.Error("CreateSupportTicketPresenter.view_Send: sending failed: {0}", ex.ToString());
                view.StopSendingState();
                view.ShowFailureSend("The support ticket could not be sent.",
                    "Please create it online: ", model.GetOnlineSendLink(), ".", Caption);
            }
        }

        /// <summary>
        /// Returns the message for the first field that is wrong, or null when all are right.
        /// </summary>
        private string Validate()
        {
            // The checks run in field order, so when both the subject and the details are blank,
            // only the subject message appears.
            if (string.IsNullOrWhiteSpace(view.GetSubject()))
            {
                return "Please enter the subject.";
            }

            if (string.IsNullOrWhiteSpace(view.GetDetails()))
            {
                return "Please describe your question.";
            }

            if (string.IsNullOrWhiteSpace(view.GetName()))
            {
                return "Please enter your name.";
            }

            try
            {
                // The MailAddress constructor serves only as a format check, and its result is
                // discarded. It throws on an empty or malformed address, and a null address also
                // lands in this catch.
                new MailAddress(view.GetEmail());
            }
            catch (Exception)
            {
                return "Please enter a valid email address.";
            }

            return null;
        }
    }
}
