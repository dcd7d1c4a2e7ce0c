/*
 * Checks a deployment server for newer application versions on a background thread that starts in
 * the constructor. After a one-minute delay the loop polls every ten minutes and runs a check once
 * both the persisted period has elapsed and checking is enabled in config. A check builds a URL
 * with an encoded id, parses the returned directory listing for version-named folders and picks
 * the smallest version above the running one. It then raises VersionChecked. LicenseRequestor and
 * BackupDirectorySizeMbsRequestorAsync must be assigned before the first check; otherwise the
 * check fails, is logged, and reports no new version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utils;
using Utils.Updater;
using System.IO;
using System.Net;
using System.Threading;
using System.Reflection;
using System.Drawing.Text;
using Container.Services.Config;
using Container.EvernoteBackup.Services.Logs;
using Container.StaticData;

namespace Container
{
    public class NewVersionChecker
    {
        private string installId = string.Empty;
        private string deployUrl = string.Empty;
        private DateTime lastVersionCheckTime;
        private TimeSpan versionCheckPeriod;
        private int appCode = -1;
        private IStaticData staticData = null;
        private IConfigProps configProps;

        public event EventHandler<VersionCheckedEventArgs> VersionChecked;
        /// <summary>
        /// Both delegates are checked for null in GetVersionCheckUrlAsync on every check, and a
        /// missing one makes that check throw.
        /// </summary>
        public Func<LicenseController.LicenseType> LicenseRequestor;
        public Func<Task<long>> BackupDirectorySizeMbsRequestorAsync;

        public NewVersionChecker
            (string deployUrl,
            DateTime lastVersionCheckTime,
            TimeSpan versionCheckPeriod,
            int appCode,
            IStaticData staticData,
            IConfigProps configProps)
        {
            this.lastVersionCheckTime = lastVersionCheckTime;
            this.versionCheckPeriod = versionCheckPeriod;
            this.appCode = appCode;
            this.deployUrl = deployUrl;
            this.staticData = staticData;
            this.configProps = configProps;
            // configProps must be assigned before this call, because GetInstallId reads it.
            this.installId = GetInstallId();
            // The background loop starts from inside the constructor, so the fields above must be
            // set before this line.
            Start();
        }

        public async Task<VersionCheckInfo> CheckForNewVersionAsync()
        {
            Logger.Trace("NewVersionChecker.CheckForNewVersionAsync begin");
            // These defaults are what callers receive whenever any step below throws.
            VersionCheckInfo versionCheckInfo = new VersionCheckInfo()
            {
                NewVersionAvailable = false,
                NewVersionName = string.Empty,
                CurrentVersionName = string.Empty
            };

            try
            {
                string localVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();

                versionCheckInfo.CurrentVersionName = localVersion;
                var versionCheckUrl = await GetVersionCheckUrlAsync();

                var newestDirectoryName =
                    await GetNextDirectoryName(Assembly.GetEntryAssembly().GetName().Version, versionCheckUrl);

                if (!String.IsNullOrEmpty(newestDirectoryName))
                {
                    if (!localVersion.Contains(newestDirectoryName.Trim()))
                    {
                        versionCheckInfo.NewVersionAvailable = true;
                        versionCheckInfo.NewVersionName = newestDirectoryName.Trim();
                    }

                    Logger.Trace(
                        "NewVersionChecker.CheckForNewVersionAsync: localVersion: {0} serverVersion: {1}",
                        localVersion,
                        newestDirectoryName);
                }
                else
                {
                    Logger.Trace(
                       "Utils.CheckForNewVersionAsync: newestDirectoryName is empty");
                }

                // Runs inside the same try, so a failed log upload is logged but does not undo the
                // already filled-in result.
                await LogUploader.Upload(this.configProps.InstallId);
            }
            catch (Exception ex)
            {
                Logger.Error("NewVersionChecker.CheckForNewVersionAsync can't check for new verison:");
                Logger.Error(ex.Message);
                Logger.Error(ex.StackTrace);
                Logger.Error(ex.ToString());
            }

            Logger.Trace("NewVersionChecker.CheckForNewVersionAsync end");
            return versionCheckInfo;
        }

        // Sorts directories and finds out next version
        //  For example, if directories are
        //  1.1.1.0
        //  1.2.0.0
        //  1.3.0.0
        //  and currentVersion is 1.2.0.0 then nextDirectory is 1.3.0.0
        private async Task<String> GetNextDirectoryName(Version currentVersion, string url)
        {
            var directories = await GetDirectoryVersionNames(url);
            String nextVersionDirectory = String.Empty;

            directories.Sort(new VersionComparer());


            Logger.Trace("NewVersionChecker.GetNextDirectoryName: sorted directories:");

            directories.ForEach(
                d =>
                    Logger.Trace(
                        "NewVersionChecker.GetNextDirectoryName: {0}", d));

            foreach (var d in directories)
            {
                Version v = new Version(d);
                if (currentVersion.CompareTo(v) < 0)
                {
                    nextVersionDirectory = d;
                    break;
                }
            }

            Logger.Trace(
                "NewVersionChecker.GetNextDirectoryName: nextVersionDirectory: {0}",
               nextVersionDirectory);

            return nextVersionDirectory;
        }

        /// <summary>
        /// Parsing cannot fail here, because GetDirectoryVersionNames only keeps names that
        /// Version.TryParse accepted.
        /// </summary>
        class VersionComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                Version v1 = new Version(x);
                Version v2 = new Version(y);
                return v1.CompareTo(v2);
            }
        }

        private async Task<List<String>> GetDirectoryVersionNames(string url)
        {
            var result = new List<string>();

            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                var html = await Downloader.GetResponseFromServer(request);
                var regex = new System.Text.RegularExpressions.Regex("<a href=\".*\">(?<name>.*)</a>");
                var matches = regex.Matches(html);

                if (matches.Count > 0)
                {
                    foreach (System.Text.RegularExpressions.Match match in matches)
                    {
                        if (match.Success)
                        {
                            if (match.Groups.Count > 0)
                            {
                                var input = match.Groups[0].ToString();
                                regex = new System.Text.RegularExpressions.Regex("(?<=\\bhref=\")[^\"]*");
                                var match2 = regex.Match(input);
                                var fileName = match2.Value;
                                if (fileName.EndsWith("/"))
                                {
                                    fileName = fileName.Replace("/", String.Empty);
                                    Version v = new Version();
                                    if (Version.TryParse(fileName, out v))
                                    {
                                        result.Add(fileName);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (WebException e)
            {
                Logger.Error("NewVersionChecker.GetDirectoryVersionNames:  Error accessing Url: {0}", url);
                throw e;
            }

            return result;
        }

        private String GetInstallId()
        {
             return this.configProps.InstallId;
        }

        private void Start()
        {
            Thread thread =
                new Thread(new ThreadStart(
                    () =>
                    {
                        NewVersionCheck(this);
                    }));

            thread.IsBackground = true;

            thread.Start();
        }

        /// <summary>
        /// The first check comes one minute after start. nextVersionCheckTime is set to now, and
        /// the 100 ms sleep makes the strict comparison below true on the first pass.
        /// </summary>
        private void NewVersionCheck(NewVersionChecker versionChecker)
        {
            int waitTimeMsecs = 60000;

            Logger.Trace("NewVersionCheck thread started. Wait for {0} msecs.", waitTimeMsecs);

            Thread.Sleep(waitTimeMsecs);

            DateTime nextVersionCheckTime = DateTime.Now;
            Thread.Sleep(100);

            while (true)
            {
                if (nextVersionCheckTime < DateTime.Now)
                {
                    Logger.Trace("NewVersionCheck start checking");

                    // The persisted last-check time is checked as well as the loop timer, so a
                    // restart inside the period skips the check. With last check 08:00, a 24 h
                    // period and now 09:00 the next day, 08:00 + 24 h is before now and the check
                    // runs.
                    if (lastVersionCheckTime + versionCheckPeriod < DateTime.Now
                        && VersionCheckingEnabled())
                    {
                        VersionCheckInfo versionCheckInfo =
                            AsyncHelpers.RunSync(() => CheckForNewVersionAsync());

                        if (versionCheckInfo.NewVersionAvailable)
                        {
                            Logger.Trace("NewVersionCheck new version available: {0}",
                                versionCheckInfo.NewVersionName);
                        }
                        else
                        {
                            Logger.Trace("NewVersionCheck no new version");
                        }

                        // Updated in memory; the VersionChecked handler in MainForm also stores
                        // the time in config.
                        this.lastVersionCheckTime = DateTime.Now;

                        EventHandler<VersionCheckedEventArgs> handler = versionChecker.VersionChecked;
                        if (handler != null)
                        {
                            // Raised on this background thread with a null sender.
                            handler(null, new VersionCheckedEventArgs() { VersionCheckInfo = versionCheckInfo });
                        }
                    }
                    else
                    {
                        Logger.Trace("NewVersionCheck don't check: LastVersionCheckTime " +
                            lastVersionCheckTime.ToString());
                    }

                    // The next slot is one full period away whether or not a check ran on this
                    // pass.
                    nextVersionCheckTime = DateTime.Now + versionCheckPeriod;
                    Logger.Trace("NewVersionCheck next version check at: " + nextVersionCheckTime);
                }
                else
                {
                    // Polls every ten minutes, so a due check can start up to ten minutes late.
                    Thread.Sleep(10 * 60 * 1000);
                }
            }
        }


        /// <summary>
        /// Checking is on by default: a null setting, or an exception while reading it, leaves the
        /// result true.
        /// </summary>
        private bool VersionCheckingEnabled()
        {
            bool result = true;

            try
            {
                if (this.configProps.CheckForNewVersion != null)
                {
                    result = (bool)this.configProps.CheckForNewVersion;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.ToString());
            }

            return result;
        }

        private async Task<String> GetVersionCheckUrlAsync()
        {
            if (this.LicenseRequestor == null)
            {
                throw new InvalidOperationException("LicenseRequestor is null");
            }

            if (this.BackupDirectorySizeMbsRequestorAsync == null)
            {
                throw new InvalidOperationException("BackupDirectorySizeMbsRequestor is null");
            }

            var licenseType = LicenseRequestor();
            var backupDirectorySizeMbs = await BackupDirectorySizeMbsRequestorAsync();

            var localVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            // The install id, license type, backup size in MB (cast to int), app code and running
            // version are encoded into one code, sent as the id query parameter on deployUrl.
            string code = GuidEncoder.Generate(GuidEncoder.GuidEncoderVersion.Zero, this.installId, licenseType, (int)backupDirectorySizeMbs, this.appCode, localVersion);
            return string.Format("{0}?id={1}", this.deployUrl, code);
        }
    }

    /// <summary>
    /// Filled in by CheckForNewVersionAsync; NewVersionName is the trimmed directory name and is
    /// set only when an update exists.
    /// </summary>
    public class VersionCheckInfo
    {
        public bool NewVersionAvailable { get; set; }
        public string CurrentVersionName { get; set; }
        public string NewVersionName { get; set; }
    }

    /// <summary>
    /// Carries the check result to VersionChecked subscribers such as MainForm.
    /// </summary>
    public class VersionCheckedEventArgs : EventArgs
    {
        public VersionCheckInfo VersionCheckInfo { get; set; }
    }
}
