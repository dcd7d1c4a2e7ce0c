/*
 * Contract for a feedback dialog. The view raises Send and exposes the typed details. Its other
 * members let a caller set texts and an icon, show or close the dialog, and report validation
 * errors, success or failure.
 */
using System;

namespace Container.HelpControl.Feedback
{
	public interface ISendFeedbackView : IDisposable
	{
		event Action Send;
		string GetDetails();
		void ShowValidationError(string headerText, string validationMessage, string validationCaption);
		void SetFormHeaderText(string text);
		void SetFeedbackLabelText(string text);
		void ShowView();
		void CloseView();
		void SuccessSend(string message);
		void SetHeaderIcon(System.Drawing.Icon icon);
		void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption);
		void StartSendingState();
		void StopSendingState();
	}
}
