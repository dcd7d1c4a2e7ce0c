/*
 * Hosts the Windows Forms application as a single instance and drives its startup. The constructor
 * sets up logging and the splash screen, reads the app data provider and derives a mutex name from
 * the executable name. Run installs global exception logging and subscribes private start and stop
 * events, then calls Start. Start holds the named mutex and prepares config: it converts the
 * config, fills defaults, runs the custom settings presenter, then builds the license controller,
 * version checker and main form before entering the message loop. A license-allowed signal
 * triggers first-run setup and the backup scheduler, and a license-disallowed signal cancels the
 * scheduler.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;
using System.Linq;
using Core;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Threading.Tasks;
using Container.Services.Config;
using Container.StaticData;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.FirstRunner;

namespace Container
{
    public class NativeApplication : INativeApplication
    {
        /// <summary>
        /// Set from the entry executable's file name with dots removed. IsAlreadyRunning and Start
        /// both append "_mutex", so they contend for the same named mutex.
        /// </summary>
        private string singleInstanceMutexName = string.Empty;
        private MainForm mainForm = null;
        /// <summary>
        /// Registered once per process as a static field. ActivateAndExit broadcasts it to
        /// whichever window handles it.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = Utils.WinApi.RegisterWindowMessage("WM_SHOWFIRSTINSTANCE|{0}", "Backupery");

        private IAppDataProvider appDataProvider;

        /// <summary>
        /// The provider is resolved immediately by reading .Value, so the Lazy defers nothing past
        /// construction.
        /// </summary>
        public NativeApplication(Lazy<IAppDataProvider> appDataProvider)
        {
            Utils.Logger.EnableWritingToLocalApplicationData(this.CalculateLogPath());
            Application.SetCompatibleTextRenderingDefault(false);
            SplashRunner.Show();

            Utils.Logger.Trace("NativeApplication.NativeApplication: version: {0}", Assembly.GetEntryAssembly().GetName().Version.ToString());

            string processName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            string mutexName = processName.Replace(".", string.Empty);
            Utils.Logger.Trace("NativeApplication.NativeApplication: singleInstanceMutexName: {0}", mutexName);

            this.singleInstanceMutexName = mutexName;

            this.appDataProvider = appDataProvider.Value;
        }

        /// <summary>
        /// Logs go to a "Logs" folder next to the executable's folder. For example, an executable
        /// in X\bin logs to X\Logs.
        /// </summary>
        private string CalculateLogPath()
        {
            DirectoryInfo di = new DirectoryInfo(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

            return Path.Combine(di.Parent.FullName, "Logs");
        }

        public void ActivateAndExit()
        {
            SplashRunner.Hide();
            Utils.Logger.Trace("NativeApplication.ActivateAndExit: application is already running; activating and exit.");
            // 0xFFFF is HWND_BROADCAST, so the message is posted to every top-level window. The
            // method returns afterwards, and ending the process is left to the caller.
            Utils.WinApi.PostMessage((IntPtr)0xFFFF, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
        }

        /// <summary>
        /// The probe releases the mutex it got before disposing it, so this only probes; Start
        /// creates its own mutex and holds it for the application's lifetime.
        /// </summary>
        public bool IsAlreadyRunning()
        {
            bool isNew = true;

            using (Mutex mutex = new Mutex(true, this.singleInstanceMutexName + "_mutex", out isNew))
            {
                if (isNew == false)
                {
                    // already running
                    return true;
                }
                else
                {
                    // new
                    mutex.ReleaseMutex();
                    return false;
                }
            }
        }

        /// <summary>
        /// Exceptions thrown synchronously by Start, including those escaping Application.Run, are
        /// logged here and swallowed, so Run returns normally.
        /// </summary>
        public void Run(string[] args)
        {
            try
            {
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(this.CurrentDomain_UnhandledException);
                TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(this.TaskScheduler_UnobservedTaskException);

                // Windows Forms requires a single-threaded apartment. Without one, the app only
                // shows this warning and keeps going.
                if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
                    MessageBox.Show("Add [STAThread] attribute!");

                // Shared by the two handlers below: StartProcessing passes its token to the
                // scheduler, and StopProcessingDueInvalidLicense cancels it.
                CancellationTokenSource backupRunnerCancellationTokenSource = new CancellationTokenSource();

                // Subscribed before Start so the handler is in place when the license controller
                // raises ProcessingAllowed. As an async lambda it runs as async void, so its
                // exceptions do not reach the catch block below.
                this.StartProcessing += async (o, e) =>
                {
                    // Each runner is awaited in turn. If either throws, FirstRunInitPerformed
                    // stays false and first-run setup repeats the next time processing is allowed.
                    if (this.appDataProvider.ConfigProps.FirstRunInitPerformed.Value == false)
                    {
                        Utils.Logger.Trace("NativeApplication.Run: first run");

                        if (this.appDataProvider.FirstRunner != null)
                        {
                            await this.appDataProvider.FirstRunner.Run();
                        }

                        await new FirstRunner(this.appDataProvider.ConfigProps.BackupDestinations, this.appDataProvider.StaticData.Texts.DefaultLocalBackupName).Run();

                        this.appDataProvider.ConfigProps.FirstRunInitPerformed = true;
                    }

                    // this.mainForm is non-null here because Start creates the form before calling
                    // licenseController.StartChecking.
                    await this.mainForm.BackupRunner.StartScheduler(backupRunnerCancellationTokenSource.Token, appDataProvider.ConfigProps.NextBackupAt, appDataProvider.ConfigProps.LastBackupAt, TimeSpan.FromMinutes(1), appDataProvider.ConfigProps.BackupPeriod.Value);
                };

                this.StopProcessingDueInvalidLicense += (o, e) =>
                {
                    backupRunnerCancellationTokenSource.Cancel();
                };

                this.Start();

            }
            catch(Exception ex)
            {
                Utils.Logger.Error("NativeApplication.Run exception: {0}", ex.Message);
                Utils.Logger.Error("NativeApplication.Run exception: {0}", ex.StackTrace);
                Utils.Logger.Error("NativeApplication.Run exception: {0}", ex.ToString());
            }
        }

        private void Start()
        {
            bool isNew = true;

            // initiallyOwned is true, and the using scope spans Application.Run, so the mutex is
            // held until the main form closes. A second instance gets isNew false and only logs a
            // warning.
            using (Mutex mutex = new Mutex(true, this.singleInstanceMutexName + "_mutex", out isNew))
            {
                if (isNew)
                {
                    Application.EnableVisualStyles();

                    // Order matters: the config is converted first, then missing values are filled
                    // by the defaulter, then the custom settings presenter runs on the result.
                    if (this.appDataProvider.ConfigConverter != null)
                    {
                        this.appDataProvider.ConfigConverter.ConvertIfNecessary(this.appDataProvider.ConfigProps);
                    }

                    // Uses the provider's defaulter when one is supplied, otherwise a default one
                    // built from the config and static data.
                    Services.Config.ConfigPropsDefaulter configPropsDefaulter = this.appDataProvider.ConfigPropsDefaulter;
                    if (configPropsDefaulter == null)
                    {
                        configPropsDefaulter = new Services.Config.ConfigPropsDefaulter(this.appDataProvider.ConfigProps, this.appDataProvider.StaticData);
                    }
                    configPropsDefaulter.Run();

                    if (this.appDataProvider.CustomSettingsPresenter != null)
                    {
                        this.appDataProvider.CustomSettingsPresenter.Run();
                    }

                    LicenseController licenseController = new LicenseController(this.appDataProvider.StaticData, this.appDataProvider.ConfigProps);

                    licenseController.ProcessingAllowed += (o, e) =>
                    {
                        if (this.StartProcessing != null)
                        {
                            this.StartProcessing(this, new StartProcessingEventArgs());
                        }
                    };

                    licenseController.ProcessingDisallowed += this.licenseController_ProcessingDisallowed;

                    // Guarantees that LastVersionCheckTime.Value, read when constructing the
                    // version checker below, has a value.
                    if (!this.appDataProvider.ConfigProps.LastVersionCheckTime.HasValue)
                    {
                        this.appDataProvider.ConfigProps.LastVersionCheckTime = DateTime.MinValue;
                    }

                    if (this.appDataProvider.ConfigProps.UpdateToBetaVersion.Value)
                    {
                        // Mutates the shared StaticData, so every later reader of DeployUrl gets
                        // the beta URL.
                        this.appDataProvider.StaticData.DeployUrl += "_beta";
                        Utils.Logger.Trace("NativeApplication.Start: UpdateToBetaVersion, so deploy url is: {0}", this.appDataProvider.StaticData.DeployUrl);
                    }

                    NewVersionChecker newVersionChecker =
                        new NewVersionChecker(
                            appDataProvider.StaticData.DeployUrl,
                            appDataProvider.ConfigProps.LastVersionCheckTime.Value,
                            appDataProvider.ConfigProps.VersionCheckPeriod.Value, appDataProvider.StaticData.AppCode, appDataProvider.StaticData, appDataProvider.ConfigProps);

                    // Reports the used space of the first Local backup destination, as returned by
                    // GetBackupDestinationUsedSpaceBytesAsync. It returns 0 when there are no
                    // destinations or none of type Local.
                    newVersionChecker.BackupDirectorySizeMbsRequestorAsync = async () =>
                    {
                        if (this.appDataProvider.ConfigProps.BackupDestinations != null)
                        {
                            Services.BackupEngine.BackupDestinations.IBackupDestination bd = this.appDataProvider.ConfigProps.BackupDestinations.FirstOrDefault(bdtmp => bdtmp.Type == Services.BackupEngine.BackupDestinations.BackupDestinationType.Local);

                            if(bd != null)
                            {
                                return await bd.GetBackupDestinationUsedSpaceBytesAsync();
                            }
                        }

                        return 0;
                    };

                    // Falls back to Trial when the license controller has no license info.
                    newVersionChecker.LicenseRequestor = () =>
                    {
                        var licenseInfo = licenseController.GetLicenseInfo();
                        if (licenseInfo != null)
                        {
                            return licenseInfo.LicenseType;
                        }

                        return LicenseController.LicenseType.Trial;
                    };

                    this.mainForm = new MainForm(this.appDataProvider, licenseController, newVersionChecker);

                    // Started only after the main form exists, since its ProcessingAllowed and
                    // ProcessingDisallowed signals lead to handlers that use the form's
                    // BackupRunner.
                    licenseController.StartChecking();

                    SplashRunner.Hide();
                    // Blocks on the message loop until the main form closes. Only then does the
                    // using block release and dispose the mutex.
                    Application.Run(this.mainForm);
                }
                else
                {
                    Utils.Logger.Warn("NativeApplication.Start: application already running.");
                }
            }
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Utils.Logger.Error("NativeApplication.TaskScheduler_UnobservedTaskException Observed: {0}", e.Observed);
            Utils.Logger.Error("NativeApplication.TaskScheduler_UnobservedTaskException exception: {0}", e.Exception.ToString());
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Utils.Logger.Error("NativeApplication.CurrentDomain_UnhandledException IsTerminating: {0}", e.IsTerminating);
            Utils.Logger.Error("NativeApplication.CurrentDomain_UnhandledException exception: {0}", e.ExceptionObject.ToString());

            if (e.ExceptionObject is Exception)
            {
                Exception ex = (Exception)e.ExceptionObject;
                Utils.Logger.Error("NativeApplication.CurrentDomain_UnhandledException ex: {0}", ex.ToString());
            }
        }

        private void licenseController_ProcessingDisallowed(object sender, LicenseEventArgs e)
        {
            // Copies the delegate to a local variable so the null check and the invocation use the
            // same handler list.
            EventHandler<StopProcessingEventArgs> handler = StopProcessingDueInvalidLicense;

            if (handler != null)
            {
                StopProcessingEventArgs args = new StopProcessingEventArgs();
                // For example, it produces "License expired. " followed by the static
                // LicenseExpiredActionMessage text and a final period.
                args.FriendlyMessage = string.Format("License expired. {0}.", this.appDataProvider.StaticData.Texts.LicenseExpiredActionMessage);
                handler(this, args);
            }
        }

        /// <summary>
        /// Private events: only handlers added in Run subscribe, and they are raised by the license
        /// controller callbacks in Start.
        /// </summary>
        private event EventHandler<StartProcessingEventArgs> StartProcessing;
        private event EventHandler<StopProcessingEventArgs> StopProcessingDueInvalidLicense;
    }
}
