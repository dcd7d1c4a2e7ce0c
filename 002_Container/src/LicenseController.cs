// SHELL: to be replaced
using System;
using Container.Services.Config;
using Container.StaticData;
namespace Container
{
    public class LicenseController
    {
        public enum LicenseType { Trial, Personal, EDU, SharewareOnSale }
        public LicenseController(IStaticData staticData, IConfigProps configProps) { }
        public event EventHandler<LicenseEventArgs> ProcessingAllowed;
        public event EventHandler<LicenseEventArgs> ProcessingDisallowed;
        public void StartChecking() { throw new NotImplementedException(); }
        public LicenseInfo GetLicenseInfo() { throw new NotImplementedException(); }
    }
}
