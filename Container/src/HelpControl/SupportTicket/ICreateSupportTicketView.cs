/*
 * Contract for a support-ticket dialog. The view raises Send and exposes getters for subject,
 * details, name and email. The remaining members set its icon, show or close it, and report
 * validation errors, success or failure.
 */
using System;
using System.Drawing;

namespace Container.HelpControl.SupportTicket
{
	public interface ICreateSupportTicketView : IDisposable
	{
		event Action Send;
		string GetSubject();
		string GetDetails();
		string GetName();
		string GetEmail();
		void SetHeaderIcon(Icon icon);
		void ShowView();
		void CloseView();
		void SuccessSend(string message);
		void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption);
		void ShowValidationError(string headerText, string validationMessage, string validationCaption);
		void StartSendingState();
		void StopSendingState();
	}
}
