using System;
using System.Threading.Tasks;

namespace Container.HelpControl
{
	public interface IHelpView
	{
		event System.Action CreateSupportTicket;
		event System.Action ProvideFeedback;
		event System.Action InputLicense;
		/// <summary>
		/// Unlike the other events, this one returns a Task, so the raiser can await the handler's
		/// asynchronous work.
		/// </summary>
		event Func<Task> CheckVersion;
		event System.Action OpenOnlineKB;
		event System.Action OpenWebsiteLink;

		void SetCopyrightText(string appName);
		void SetWebsiteLink(string text);
		void SetVersionText(string text);
		void SetLicenseText(string text);
		void SetOnlineKBText(string text);
		void SetLicenseValidity(bool isValid);
		void SetLogo(System.Drawing.Bitmap bitmap);
		void SetInputLicenseKeyButtonText(string text);
	}
}
