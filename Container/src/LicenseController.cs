using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using Container.Services.Config;
using Container.StaticData;
using Utils.Updater;

namespace Container
{
    /// <summary>
    /// Decides whether backups may run. The record is kept in SystemProp: the trial's start as a
    /// round-trip date, followed by "|type|expiry" once the licence server has confirmed a key.
    /// </summary>
    public class LicenseController
    {
        // GuidEncoder maps these to its codes; keep the order.
        public enum LicenseType { Trial, Personal, EDU, SharewareOnSale }

        /// <summary>
        /// The maker's licence server; fixed, no setting points it elsewhere.
        /// </summary>
        private const string ActivationUrl = "https://license.obladex.example/activate";

        private static readonly TimeSpan TrialPeriod = TimeSpan.FromDays(30);

        private IStaticData staticData;
        private IConfigProps configProps;
        private Timer checkTimer = null;
        private bool? processingAllowed = null;

        public LicenseController(IStaticData staticData, IConfigProps configProps)
        {
            this.staticData = staticData;
            this.configProps = configProps;
        }

        public event EventHandler<LicenseEventArgs> ProcessingAllowed;
        public event EventHandler<LicenseEventArgs> ProcessingDisallowed;

        /// <summary>
        /// Checks at once and then every hour on the UI thread.
        /// </summary>
        public void StartChecking()
        {
            this.Check(false);

            this.checkTimer = new Timer();
            this.checkTimer.Interval = (int)TimeSpan.FromHours(1).TotalMilliseconds;
            this.checkTimer.Tick += (o, e) => this.Check(false);
            this.checkTimer.Start();
        }

        /// <summary>
        /// The first call starts the trial.
        /// </summary>
        public LicenseInfo GetLicenseInfo()
        {
            if (string.IsNullOrEmpty(this.configProps.SystemProp))
            {
                this.configProps.SystemProp = DateTime.Now.ToString("o");
                Utils.Logger.Trace("LicenseController.GetLicenseInfo: trial started: {0}", this.configProps.SystemProp);
            }

            string[] parts = this.configProps.SystemProp.Split('|');

            if (parts.Length == 3)
            {
                return new LicenseInfo((LicenseType)Enum.Parse(typeof(LicenseType), parts[1]), ParseDate(parts[2]));
            }

            return new LicenseInfo(LicenseType.Trial, ParseDate(parts[0]) + TrialPeriod);
        }

        /// <summary>
        /// Asks the licence server; only its yes ("OK|type|expiry") records the licence. Returns
        /// null then, otherwise the reason the key was refused.
        /// </summary>
        public async Task<string> ApplyKeyAsync(string key)
        {
            Utils.Logger.Trace("LicenseController.ApplyKeyAsync: asking {0}", ActivationUrl);

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ActivationUrl);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(string.Format("key={0}&installId={1}&appCode={2}",
                    Uri.EscapeDataString(key), Uri.EscapeDataString(this.configProps.InstallId), this.staticData.AppCode));

                using (Stream stream = await request.GetRequestStreamAsync())
                {
                    await stream.WriteAsync(body, 0, body.Length);
                }

                string answer = (await Downloader.GetResponseFromServer(request)).Trim();
                string[] parts = answer.Split('|');

                if (parts.Length != 3 || parts[0] != "OK")
                {
                    Utils.Logger.Warn("LicenseController.ApplyKeyAsync: refused: {0}", answer);
                    return "The license server did not accept the key: " + answer;
                }

                LicenseType licenseType = (LicenseType)Enum.Parse(typeof(LicenseType), parts[1]);
                DateTime expire = ParseDate(parts[2]);
                this.configProps.SystemProp = this.configProps.SystemProp.Split('|')[0] + "|" + licenseType + "|" + expire.ToString("o");
                Utils.Logger.Trace("LicenseController.ApplyKeyAsync: licence recorded: {0}", this.configProps.SystemProp);

                this.Check(true);
                return null;
            }
            catch (Exception ex)
            {
                Utils.Logger.Error("LicenseController.ApplyKeyAsync: {0}", ex.Message);
                return "The license key could not be verified: " + ex.Message;
            }
        }

        /// <summary>
        /// Raises on the first check, when the outcome changes, and when forced (a new licence).
        /// </summary>
        private void Check(bool force)
        {
            LicenseInfo licenseInfo = this.GetLicenseInfo();
            bool allowed = licenseInfo.ExpireDateTime > DateTime.Now;

            Utils.Logger.Trace("LicenseController.Check: {0}, expires {1}, allowed: {2}", licenseInfo.LicenseType, licenseInfo.ExpireDateTime, allowed);

            if (force || this.processingAllowed != allowed)
            {
                this.processingAllowed = allowed;
                EventHandler<LicenseEventArgs> handler = allowed ? this.ProcessingAllowed : this.ProcessingDisallowed;
                handler?.Invoke(this, new LicenseEventArgs(licenseInfo));
            }
        }

        private static DateTime ParseDate(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }
    }
}
