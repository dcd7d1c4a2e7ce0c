/*
 * Immutable result of a licence lookup, and the event payload that carries it. LicenseController
 * allows processing while ExpireDateTime lies after the current time, so a trial started on day 0
 * ends on day 30.
 */
using System;

namespace Container
{
    /// <summary>
    /// The licence's kind and the moment it ends.
    /// </summary>
    public class LicenseInfo
    {
        public LicenseInfo(LicenseController.LicenseType licenseType, DateTime expireDateTime)
        {
            LicenseType = licenseType;
            ExpireDateTime = expireDateTime;
        }

        public LicenseController.LicenseType LicenseType { get; private set; }

        public DateTime ExpireDateTime { get; private set; }
    }

    public class LicenseEventArgs : EventArgs
    {
        public LicenseEventArgs(LicenseInfo licenseInfo)
        {
            LicenseInfo = licenseInfo;
        }

        public LicenseInfo LicenseInfo { get; private set; }
    }
}
