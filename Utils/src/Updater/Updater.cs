using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Utils.Updater
{
    /// <summary>
    /// Installs a version from the deploy server beside the running one and restarts from there.
    /// </summary>
    public class Updater
    {
        public static Updater Instance { get; } = new Updater();

        /// <summary>
        /// Downloads the version into the installations folder (the parent of the running
        /// version's folder), starts the same executable from there and ends this process.
        /// </summary>
        public async Task Update(string appGuid, string deployUrl, string versionName)
        {
            string exePath = Assembly.GetEntryAssembly().Location;
            string installationsDirectory = Directory.GetParent(Path.GetDirectoryName(exePath)).FullName;

            string versionDirectory = await Download(appGuid, deployUrl, versionName, installationsDirectory);

            ProcessStartInfo startInfo = new ProcessStartInfo(Path.Combine(versionDirectory, Path.GetFileName(exePath)));
            if (Type.GetType("Mono.Runtime") != null)
            {
                startInfo.Arguments = "\"" + startInfo.FileName + "\"";
                startInfo.FileName = "mono";
            }

            // The program finds its configuration relative to the working folder.
            startInfo.WorkingDirectory = versionDirectory;
            startInfo.UseShellExecute = false;

            Logger.Trace("Updater.Update: starting {0} {1}", startInfo.FileName, startInfo.Arguments);
            Process.Start(startInfo);
            Environment.Exit(0);
        }

        /// <summary>
        /// Downloads every file listed under deployUrl/versionName/ into
        /// Temporary/appGuid/versionName and, once all are there, moves that folder to
        /// installationsDirectory/versionName, which it returns.
        /// </summary>
        public async Task<string> Download(string appGuid, string deployUrl, string versionName, string installationsDirectory)
        {
            string stagingDirectory = Path.Combine(installationsDirectory, "Temporary", appGuid, versionName);
            string versionDirectory = Path.Combine(installationsDirectory, versionName);
            string versionUrl = deployUrl + "/" + versionName + "/";

            if (Directory.Exists(stagingDirectory))
            {
                Directory.Delete(stagingDirectory, true);
            }

            Directory.CreateDirectory(stagingDirectory);

            using (WebClient client = new WebClient())
            {
                foreach (string fileName in await GetFileNames(versionUrl))
                {
                    Logger.Trace("Updater.Download: {0}{1}", versionUrl, fileName);
                    await client.DownloadFileTaskAsync(versionUrl + fileName,
                        Path.Combine(stagingDirectory, Uri.UnescapeDataString(fileName)));
                }
            }

            Directory.Move(stagingDirectory, versionDirectory);
            Logger.Trace("Updater.Download: {0} is ready", versionDirectory);
            return versionDirectory;
        }

        /// <summary>
        /// The links of the listing, leaving out folders (those ending in '/').
        /// </summary>
        private async Task<List<string>> GetFileNames(string url)
        {
            string html = await Downloader.GetResponseFromServer((HttpWebRequest)WebRequest.Create(url));
            List<string> result = new List<string>();

            foreach (Match match in Regex.Matches(html, "<a href=\"(?<name>[^\"]*)\">"))
            {
                string name = match.Groups["name"].Value;
                if (!name.EndsWith("/"))
                {
                    result.Add(name);
                }
            }

            return result;
        }
    }
}
