using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;
using Utils;

namespace Container.EvernoteBackup.Services.Logs
{
    /// <summary>
    /// Sends the files of the Logs folder (the one NativeApplication gives the Logger) to the
    /// maker's log collector; BELNOBEX_LOG_UPLOAD_URL points it at another server.
    /// </summary>
    public static class LogUploader
    {
        private const string DefaultLogUploadUrl = "https://logs.obladex.example/belnobex";

        public static async Task Upload(string installId)
        {
            string logUploadUrl = Environment.GetEnvironmentVariable("BELNOBEX_LOG_UPLOAD_URL") ?? DefaultLogUploadUrl;
            string logsPath = Path.Combine(
                Directory.GetParent(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location)).FullName, "Logs");

            using (WebClient client = new WebClient())
            {
                foreach (string file in Directory.GetFiles(logsPath))
                {
                    // The log file is written to while it is read, so the content is read whole
                    // first and the request length stays right.
                    byte[] content;
                    using (FileStream stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        stream.CopyTo(memoryStream);
                        content = memoryStream.ToArray();
                    }

                    string url = string.Format("{0}/{1}/{2}", logUploadUrl, installId, Path.GetFileName(file));
                    Logger.Trace("LogUploader.Upload: {0}", url);
                    await client.UploadDataTaskAsync(url, "PUT", content);
                }
            }
        }
    }
}
