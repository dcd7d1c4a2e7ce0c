/*
 * Supplies the help tab's data. Texts and links come from the static data object, the version from
 * the entry assembly, and the logo from the constructor. The two license controller handlers
 * replace the stored LicenseInfo and then raise LicenseChecked, so a subscriber that calls
 * GetLicenseInfo inside its handler sees the new value. IsNewVersionAvailable stores the checker's
 * whole result, and GetNewVersionName reads that stored result, so a check must have completed
 * first.
 */
using Container.StaticData;
using System;
using System.Drawing;
using System.Reflection;
using System.Threading.Tasks;
using Utils;

namespace Container.HelpControl
{
    public class HelpModel
    {
        /// <summary>
        /// This is a placeholder until the license controller reports. It never expires, so a
        /// refresh before the first report raises no licence-expired balloon.
        /// </summary>
        private LicenseInfo licenseInfo =
            new LicenseInfo(LicenseController.LicenseType.Trial, DateTime.MaxValue);

        private NewVersionChecker versionChecker = null;
        /// <summary>
        /// Null until the first IsNewVersionAvailable call completes, then replaced by each later
        /// check.
        /// </summary>
        private VersionCheckInfo latestVersionCheckInfo = null;
        private IStaticData staticData = null;
        private Bitmap logo = null;

        public HelpModel(IStaticData staticData,
        Bitmap aboutPageIcon, NewVersionChecker versionChecker)
        {
            this.staticData = staticData;
            logo = aboutPageIcon;
            this.versionChecker = versionChecker;
        }

        public string GetCopyrightText()
        {
            return staticData.Texts.CopyrightText;
        }

        public string GetVersion()
        {
            // Uses the entry assembly, the program's starting executable, rather than the assembly
            // that holds this class.
            return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }

        public string GetAppName()
        {
            return staticData.Texts.MainFormText;
        }

        public event EventHandler LicenseChecked;

        public LicenseInfo GetLicenseInfo()
        {
            return licenseInfo;
        }

        /// <summary>
        /// Both handlers store whatever LicenseInfo the event carries, whether processing is
        /// allowed or not; deciding validity from the expiry date is left to the subscriber.
        /// </summary>
        public void licenseController_ProcessingAllowed(object sender, LicenseEventArgs e)
        {
            licenseInfo = e.LicenseInfo;
            RaiseLicenseChecked();
        }

        public void licenseController_ProcessingDisallowed(object sender, LicenseEventArgs e)
        {
            licenseInfo = e.LicenseInfo;
            RaiseLicenseChecked();
        }

        public string GetWebsiteLink()
        {
            return staticData.AboutWebsiteLink;
        }

        public string GetOnlineKBLink()
        {
            return staticData.OnlineKBLink;
        }

        private void RaiseLicenseChecked()
        {
            // The null-conditional call makes raising the event with no subscribers a no-op.
            LicenseChecked?.Invoke(this, EventArgs.Empty);
        }

        public string GetLicenseExpiredActionMessage()
        {
            return staticData.Texts.LicenseExpiredActionMessage;
        }

        public string GetBalloonTitle()
        {
            return staticData.Texts.BalloonTitle;
        }

        public Bitmap GetLogo()
        {
            return logo;
        }

        public async Task<bool> IsNewVersionAvailable()
        {
            // The result is stored before the flag is returned, so the caller can then ask for
            // this check's version name.
            latestVersionCheckInfo = await versionChecker.CheckForNewVersionAsync();
            return latestVersionCheckInfo.NewVersionAvailable;
        }

        public string GetNewVersionDownloadLink()
        {
            return staticData.UpdateVersionLink;
        }

        public string GetNewVersionName()
        {
            return latestVersionCheckInfo.NewVersionName;
        }
    }
}
