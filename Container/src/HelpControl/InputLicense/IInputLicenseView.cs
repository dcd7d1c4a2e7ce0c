/*
 * Dialog contract that raises KeyInserted, exposes the typed Key and can show an error.
 */
using System;

namespace Container.HelpControl.InputLicense
{
	internal interface IInputLicenseView : IDisposable
	{
		event Action KeyInserted;

		string Key { get; }

		void ShowView();

		void CloseView();

		void ShowError(string message);
	}
}
