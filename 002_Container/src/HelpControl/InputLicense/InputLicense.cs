// SHELL: to be replaced
using System;
namespace Container.HelpControl.InputLicense
{
    public class InputLicenseModel { public InputLicenseModel(LicenseController licenseController) { } }
    class InputLicensePresenter { public InputLicensePresenter(InputLicenseModel model, IInputLicenseView view) { } }
    class InputLicenseView : Container.Views.CommonView, IInputLicenseView
    {
        public InputLicenseView(string buyNowUrl) { }
        public event Action KeyInserted;
        public string Key { get; }
        public void ShowView() { }
        public void CloseView() { }
        public void ShowError(string message) { }
    }
}
