/*
 * Abstract base for per-application constants: fixed periods, fixed links, and the Texts object
 * passed to the constructor. Derived classes supply the app code, GUID, product, purchase and
 * deploy URLs. UpdateVersionLink and OnlineKBLink forward to ProductUrl and KnowledgeBaseUrl, so
 * overriding either of those changes both. PrepareTemporaryDirectory is the only member with side
 * effects: it creates a folder next to the entry assembly's folder.
 */
using System;
using System.Reflection;
using System.IO;
using Utils;

namespace Container.StaticData
{
    public abstract class StaticData : IStaticData
    {
        public StaticData(ITexts texts)
        {
            Texts = texts;
        }

        /// <summary>
        /// Returns the same fixed length on every read: three days here, twelve hours and ten
        /// minutes in the other two period getters.
        /// </summary>
        public TimeSpan DefaultBackupPeriod
        {
            get
            {
                return TimeSpan.FromDays(3);
            }
        }

        public TimeSpan DefaultVersionCheckPeriod
        {
            get
            {
                return TimeSpan.FromHours(12);
            }
        }

        public abstract int AppCode { get; }
        public abstract string AppGuid { get; }

        public string DropboxApiKey
        {
            get
            {
                return "<DROPBOX_API_KEY>";
            }
        }

        /// <summary>
        /// Virtual with a private setter, so a derived class can only override the getter; the base
        /// value is set once, in the constructor.
        /// </summary>
        public virtual ITexts Texts { get; private set; }

        public abstract string ProductUrl { get; }

        public string EnableCloudBackupLink
        {
            get
            {
                return "https://www.obladex.example/how-to-enable-cloud-backup-in-obladex-applications/";
            }
        }

        public TimeSpan DefaultBackedBytesCheckPeriod
        {
            get
            {
                return TimeSpan.FromMinutes(10);
            }
        }

        public string UninstallSurveyUrl
        {
            get
            {
                return "https://www.obladex.example/6970";
            }
        }

        public string ContactSupportUrl
        {
            get
            {
                return "https://www.obladex.example/0cc4";
            }
        }

        public string ProvideFeedbackUrl
        {
            get
            {
                return "https://www.obladex.example/65ed";
            }
        }

        public abstract string BuyNowUrl { get; }

        public string WebsiteUrl
        {
            get
            {
                return "https://www.obladex.example/68c5";
            }
        }

        public string KnowledgeBaseUrl
        {
            get
            {
                return "https://www.obladex.example/d4ef";
            }
        }

        public string UpdateVersionLink
        {
            get
            {
                return ProductUrl;
            }
        }

        public string OnlineKBLink
        {
            get
            {
                return KnowledgeBaseUrl;
            }
        }

        public string AboutWebsiteLink
        {
            get
            {
                return "www.obladex.example";
            }
        }

        public abstract string DeployUrl { get; set; }

        public string PrepareTemporaryDirectory()
        {
            // Example: an entry assembly at Root\Install\app.exe gives working folder
            // Root\Install, parent Root and result Root\Temporary.
            DirectoryInfo workingDirectory = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

            DirectoryInfo installationsRoot = workingDirectory.Parent;

            string temporaryDirectoryPath = Path.Combine(installationsRoot.FullName, "Temporary");

            try
            {
                // CreateDirectory leaves an existing folder in place, so repeated calls return the
                // same path without error.
                Directory.CreateDirectory(temporaryDirectoryPath);
            }
            catch(Exception ex)
            {
                Logger.Error("StaticData.PrepareTemporaryDirectory: exception: {0}", ex.ToString());

                // The GUID suffix makes this path differ from the one that failed, but the new
                // path is only returned; it is not created here.
                temporaryDirectoryPath = temporaryDirectoryPath + "_" + Guid.NewGuid().ToString();

            }

            return temporaryDirectoryPath;
        }
    }
}
