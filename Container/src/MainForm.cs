/*
 * Builds the main application window, which keeps running from the tray. The constructor composes
 * the backup services (space monitor, backup scheduler over a backup engine) and hands them, the
 * status model and the license controller to ServicesAndModelsConnector. It then fills the Status,
 * Settings, Cloud Backup and Help tabs with views driven by presenters. Closing or minimizing only
 * hides the window; only the tray menu's Exit item lets the form close. A version-checked event
 * from NewVersionChecker records the check time and, when a newer build exists, starts the
 * updater. A minimized start is handled in SetVisibleCore, which keeps the first show hidden but
 * still creates the window handle.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.BackupEngine.Sync;
using Utils.Updater;
using Container.Views;
using Container.CloudBackupControl;
using Container.Presenters;
using Container.Models;
using Container.Views.Interfaces;
using Container.Models.Interfaces;
using Container.Services.SpaceMonitor;
using Utils;
using System.Linq;
using Container.Services.Config;
using Container.HelpControl;
using Container.StatusControl;
using Container.StaticData;
using Container.Presenters.Interfaces;

namespace Container
{
    public class MainForm : CommonView
    {
        /// <summary>
        /// Only the first command-line argument is checked, and with Contains, so any argument that
        /// includes this text (for example "--minimized") starts the window hidden.
        /// </summary>
        private const string MinimizedKey = "-minimized";
        /// <summary>
        /// Read once, in the constructor, to label the tray menu; changing it afterwards does not
        /// relabel items that already exist.
        /// </summary>
        public static string ShowApplicationText = "Show Application...";
        public static string ExitText = "Exit";
        private TabPage statusTab;
        private TabPage settingsTab;
        private TabPage cloudBackupTab;
        public TabControl mainTabControl;
        public TabPage aboutTab;
        public NotifyIcon notifyIcon;
        /// <summary>
        /// Assigned once in the constructor and the same instance is handed to
        /// ServicesAndModelsConnector, so outside code that reaches the scheduler here gets the one
        /// the status tab reports on.
        /// </summary>
        public IBackupScheduler BackupRunner { get; }
        /// <summary>
        /// Read and cleared by the first SetVisibleCore call, so it affects only the initial show.
        /// </summary>
        private bool loadMinimized = false;
        /// <summary>
        /// Stays false until Exit is chosen; while false, MainForm_FormClosing cancels every close
        /// and hides the window instead.
        /// </summary>
        private bool allowClose = false;
        private ToolStripItem showToolStripItem = null;
        private ToolStripItem exitToolStripItem = null;
        private NewVersionChecker versionChecker = null;
        private IAppDataProvider appDataProvider = null;
        private System.ComponentModel.IContainer components = null;
        public MainForm(
            IAppDataProvider appDataProvider, 
            LicenseController licenseController, 
            NewVersionChecker versionChecker)
        {
            // Must come first: notifyIcon, the tab pages and the tab control are created here, and
            // every following line uses them.
            InitializeComponent();
            ShowInTaskbar = true;
            ContextMenuStrip notifyIconCms = new ContextMenuStrip();
            this.showToolStripItem = notifyIconCms.Items.Add(ShowApplicationText);
            this.exitToolStripItem = notifyIconCms.Items.Add(ExitText);
            // The two tray menu items reuse the same show and exit paths as the double-click
            // handler and the Exit logic below.
            showToolStripItem.Click += new EventHandler(this.showToolStripItem_Click);
            exitToolStripItem.Click += new EventHandler(this.exitToolStripItem_Click);
            notifyIcon.ContextMenuStrip = notifyIconCms;


            // A null or empty argument array leaves loadMinimized false, so the window shows
            // normally.
            if (appDataProvider.Args != null)
            {
                if (appDataProvider.Args.Length > 0)
                {
                    if (appDataProvider.Args[0].Contains(MinimizedKey))
                    {
                        loadMinimized = true;
                    }
                }
            }

            this.versionChecker = versionChecker;
            // NewVersionChecker raises this event from its own background thread, so the handler
            // runs off the UI thread; it only writes config and calls the updater.
            this.versionChecker.VersionChecked += newVersionChecker_VersionChecked;


            this.notifyIcon.Icon = Resources.BackuperyForEvernote;
            this.notifyIcon.Text = appDataProvider.StaticData.Texts.BalloonTitle;
            this.Icon = Resources.BackuperyForEvernote;
            this.Text = appDataProvider.StaticData.Texts.MainFormText;
            this.appDataProvider = appDataProvider;

            // Replaces the designer's ClientSize with the persisted size, so the designer values
            // act only as a fallback layout.
            this.Size = appDataProvider.SizeProperties.MainFormSize;
            IStatusModel statusModel = ModelFactory.CreateStatusModel(appDataProvider.StaticData.Texts);

            ISpaceMonitor spaceMonitor = new SpaceMonitor();
            // Only the first configured destination is watched; with no destinations the monitor
            // is created but never started.
            var firstBackupDestination = appDataProvider.ConfigProps.BackupDestinations.FirstOrDefault();
            if (firstBackupDestination != null)
            {
                spaceMonitor.Start(firstBackupDestination, appDataProvider.StaticData);
            }

            // The engine gets a fresh temporary directory from PrepareTemporaryDirectory and the
            // scheduler gets the live destination list from config, so destinations added later
            // are in the same list it holds.
            this.BackupRunner =
                new BackupScheduler(
                    new BackupEngine(
                        appDataProvider.BackupPerformer,
                        new DataCommandConverter(),
                        new DataSyncer(),
                        new ReferenceBackupDestinationProvider(appDataProvider.StaticData.PrepareTemporaryDirectory())),
                    appDataProvider.ConfigProps.BackupDestinations);


            // Runs before any view exists, so the status model is connected to the services before
            // StatusPresenter starts reading it.
            ServicesAndModelsConnector.Connect(
                appDataProvider.ConfigProps,
                statusModel,
                this.BackupRunner,
                spaceMonitor,
                licenseController,
                appDataProvider.StaticData);

            
            StatusView statusView = new StatusView();

            statusView.Dock = DockStyle.Fill;
            this.statusTab.Controls.Add(statusView);
            StatusPresenter statusPresenter = new StatusPresenter(statusModel, statusView);
            // Run is called once here; the presenter and view stay alive through the view being
            // held by the status tab.
            statusPresenter.Run();

            SettingsView settingsView = CreateSettingsView();
            settingsTab.Controls.Add(settingsView);
            // Splits the settings pane by the stored ratio r, giving the top panel r/(1+r) of the
            // height; with height 300 and r = 2 the splitter lands at 300 * 2 / 3 = 200.
            settingsView.splitContainer1.SplitterDistance =
                (int)(settingsView.splitContainer1.Height * appDataProvider.SizeProperties.SettingsRatio / (1 + appDataProvider.SizeProperties.SettingsRatio));


            CloudBackupControl.CloudBackupControl cloudBackupControl = new CloudBackupControl.CloudBackupControl();
            cloudBackupControl.Dock = DockStyle.Fill;
            this.cloudBackupTab.Controls.Add(cloudBackupControl);

            // HelpPage

            HelpView helpView = new HelpView();
            // The help model gets the same version checker the form listens to, so both see the
            // same instance and its results.
            var modelHelp = new HelpModel(appDataProvider.StaticData, Resources.AboutPageIcon3, versionChecker);
            var presenterHelp = new HelpPresenter(modelHelp, helpView, this, notifyIcon, licenseController, appDataProvider.StaticData, appDataProvider.ConfigProps);

            helpView.Dock = DockStyle.Fill;
            this.aboutTab.Controls.Add(helpView);

            // License state changes go straight to the help model, in addition to whatever
            // ServicesAndModelsConnector does with the same controller.
            licenseController.ProcessingAllowed += modelHelp.licenseController_ProcessingAllowed;
            licenseController.ProcessingDisallowed += modelHelp.licenseController_ProcessingDisallowed;
        }

        /// <summary>
        /// Builds the settings tab's model-view-presenter tree. Models raise events that the
        /// lambdas here apply to ConfigProps, and ConfigProps.BackupDestinationsChanged pushes a
        /// new read-only snapshot back into the destinations model, so config is the single place
        /// the destination list is changed.
        /// </summary>
        private SettingsView CreateSettingsView()
        {
            SettingsView settingsView = new SettingsView();
            settingsView.CreateControl();
            ISettingsModel settingsModel = new SettingsModel(appDataProvider.StaticData, appDataProvider.ConfigProps);
            // A period chosen in the settings UI is written straight into
            // ConfigProps.BackupPeriod.
            settingsModel.BackupPeriodChanged += new Action<TimeSpan>(
                ts => appDataProvider.ConfigProps.BackupPeriod = ts);

            // The model only gets a read-only wrapper, so it cannot change the list itself;
            // removals must go through the BackupDestinationRemovalRequired event below.
            IBackupDestinationsModel backupDestinationsModel = new BackupDestinationsModel(
                new ReadOnlyCollection
                    <IBackupDestination>(
                    appDataProvider.ConfigProps.BackupDestinations));
            IBackupDestinationsModelIn backupDestinationsModelIn = backupDestinationsModel;
            backupDestinationsModel.BackupDestinationRemovalRequired += new Action<IBackupDestination>(
                backupDestinationToRemove =>
                    appDataProvider.ConfigProps.BackupDestinations.Remove(backupDestinationToRemove));

            // Every change in config builds a fresh ReadOnlyCollection over the current list and
            // passes it to the model's input side.
            appDataProvider.ConfigProps.BackupDestinationsChanged += new Action(
                () =>
                    backupDestinationsModelIn.BackupDestinationsChanged(
                        new ReadOnlyCollection
                            <IBackupDestination>(
                            appDataProvider.ConfigProps.BackupDestinations)));

            // Unlike the destinations model, this one receives the live destination list from
            // config.
            IAddLocalBackupDestinationModel addLocalBackupDestinationModel = new AddLocalBackupDestinationModel(
                appDataProvider.StaticData.Texts.DefaultLocalBackupName,
                appDataProvider.ConfigProps.BackupDestinations);

            IAddLocalBackupDestinationModelIn addLocalBackupDestinationModelIn = addLocalBackupDestinationModel;
            // Each test request creates a new AccessibilityTester over a freshly prepared
            // temporary directory and stores its answer in args.Result.
            addLocalBackupDestinationModelIn.TestAccessibilityRequired += new Action<AccessTestArgs>(
                async args =>
                    args.Result =
                        await
                            new AccessibilityTester(appDataProvider.StaticData.PrepareTemporaryDirectory()).IsDestinationAccessible
                            (args.
                                 BackupDestination));

            // New local destinations are appended directly to the config list.
            addLocalBackupDestinationModelIn.AddLocalBackupDestination += new Action<LocalBackupDestination>(
                lbd => appDataProvider.ConfigProps.BackupDestinations.Add(lbd));

            IAddLocalBackupDestinationView addLocalBackupDestinationView = new AddLocalBackupDestinationView();

            IBackupDestinationsModelOut backupDestinationsModelOut = backupDestinationsModel;

            IBackupDestinationsView backupDestinationsView = new BackupDestinationsView(
                    appDataProvider.StaticData.Texts.RemoveBackupDestinationConfirmationF,
                    appDataProvider.StaticData.Texts.RemoveBackupDestinationConfirmationCaption);
            
            IAddBackupDestinationView addBackupDestinationView = new AddBackupDestinationView();
            IAddDropboxBackupDestinationView addDropboxBackupDestinationView = new AddDropboxBackupDestinationView();

            // The local and Dropbox sub-presenters each get their own AccessibilityTesterPresenter
            // and temporary directory, and each sub-view is also passed to its tester presenter.
            AddBackupDestinationPresenter addBackupDestinationPresenter =
                new AddBackupDestinationPresenter(
                    new AddBackupDestinationModel(appDataProvider.StaticData),
                    addBackupDestinationView,
                    backupDestinationsView,
                    new AddLocalBackupDestinationPresenter(
                        addLocalBackupDestinationModel,
                        addLocalBackupDestinationView,
                        new AccessibilityTesterPresenter(
                            appDataProvider.StaticData.PrepareTemporaryDirectory(),
                            new AccessibilityTesterView(),
                            addLocalBackupDestinationView,
                            appDataProvider.StaticData.Texts)),
                    new AddDropboxBackupDestinationPresenter(
                        new AddDropboxBackupDestinationModel(appDataProvider.ConfigProps, appDataProvider.StaticData.Texts),
                        addDropboxBackupDestinationView,
                        addBackupDestinationView,
                        new DropboxAuthPresenter(
                            new DropboxAuthView(),
                            addDropboxBackupDestinationView,
                            appDataProvider.StaticData),
                        new AccessibilityTesterPresenter(
                            appDataProvider.StaticData.PrepareTemporaryDirectory(),
                            new AccessibilityTesterView(),
                            addDropboxBackupDestinationView,
                            appDataProvider.StaticData.Texts)));

            BackupDestinationsPresenter backupDestinationsPresenter =
                new BackupDestinationsPresenter(
                    backupDestinationsModelOut,
                    backupDestinationsView,
                    addBackupDestinationPresenter);

            // The as-cast yields null when the provider's CustomSettingsPresenter does not
            // implement ICustomSettingsPresenter, and that null is what SettingsPresenter then
            // receives.
            SettingsPresenter settingsPresenter =
                new SettingsPresenter(
                    settingsModel,
                    settingsView,
                    backupDestinationsPresenter,
                    appDataProvider.CustomSettingsPresenter as ICustomSettingsPresenter);

            settingsView.Dock = DockStyle.Fill;
            settingsTab.Controls.Add(settingsView);

            return settingsView;
        }

        /// <summary>
        /// The custom show-first-instance message brings this window forward; every message,
        /// including that one, is still passed to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message message)
        {
            if (message.Msg == NativeApplication.WM_SHOWFIRSTINSTANCE)
            {
                ShowWindow();
            }

            base.WndProc(ref message);
        }

        public void ShowWindow()
        {
            // Needs a valid Handle, which is why SetVisibleCore creates one even when the window
            // starts hidden.
            WinApi.ShowToFront(this.Handle);
        }
        /// <summary>
        /// The check time is stored whether or not an update exists. Update failures are caught and
        /// logged here because an exception escaping an async void method would go unobserved by
        /// any caller.
        /// </summary>
        private async void newVersionChecker_VersionChecked(object sender, VersionCheckedEventArgs e)
        {
            this.appDataProvider.ConfigProps.LastVersionCheckTime = DateTime.Now;

            if (e.VersionCheckInfo.NewVersionAvailable)
            {
                try
                {
                    await Updater.Instance.Update(
                        appDataProvider.StaticData.AppGuid, 
                        appDataProvider.StaticData.DeployUrl,
                        e.VersionCheckInfo.NewVersionName);
                }
                catch (Exception ex)
                {
                    Logger.Error("newVersionChecker_VersionChecked: update failed: {0}", ex.Message);
                    Logger.Error("newVersionChecker_VersionChecked: update failed: {0}", ex.StackTrace);
                    Logger.Error("newVersionChecker_VersionChecked: update failed: {0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Minimizing hides the window to the tray. The balloon tip is shown only the first time
        /// ever: a null flag is first set to false, then after showing it the flag is set to true
        /// in config.
        /// </summary>
        private void Form1_Resize(object sender, EventArgs e)
        {
            if (FormWindowState.Minimized == this.WindowState)
            {
                this.Hide();
                if (this.appDataProvider.ConfigProps.MinimizeNotificationShown == null)
                {
                    this.appDataProvider.ConfigProps.MinimizeNotificationShown = false;
                }

                if (this.appDataProvider.ConfigProps.MinimizeNotificationShown == false)
                {
                    // The 10000 ms timeout asks the tray to show the tip for about ten seconds.
                    this.notifyIcon.ShowBalloonTip(10000, this.appDataProvider.StaticData.Texts.BalloonTitle, this.appDataProvider.StaticData.Texts.BalloonStillRunningText, ToolTipIcon.Info);
                    this.appDataProvider.ConfigProps.MinimizeNotificationShown = true;
                }
            }
        }

        /// <summary>
        /// Unless Exit set allowClose, the close is cancelled and the form hides. A separate
        /// persisted flag makes the close balloon tip appear only once, independently of the
        /// minimize tip.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!this.allowClose)
            {
                e.Cancel = true;
                this.Hide();
                if (this.appDataProvider.ConfigProps.CloseNotificationShown == null)
                {
                    this.appDataProvider.ConfigProps.CloseNotificationShown = false;
                }

                if (!this.appDataProvider.ConfigProps.CloseNotificationShown.Value)
                {
                    this.notifyIcon.ShowBalloonTip(10000, this.appDataProvider.StaticData.Texts.BalloonTitle, this.appDataProvider.StaticData.Texts.BalloonStillRunningText, ToolTipIcon.Info);
                    this.appDataProvider.ConfigProps.CloseNotificationShown = true;
                }
            }
        }

        /// <summary>
        /// On the first call after a minimized start, visibility is forced to false, but the handle
        /// is created so WndProc can receive the show message and ShowWindow can use Handle. The
        /// flag is cleared so later Show calls behave normally.
        /// </summary>
        protected override void SetVisibleCore(bool value)
        {
            if (loadMinimized == true)
            {
                loadMinimized = false;
                value = false;
                if (!this.IsHandleCreated) this.CreateHandle();
            }
            base.SetVisibleCore(value);
        }

        private void exitToolStripItem_Click(object sender, EventArgs e)
        {
            // allowClose must be set before Close, because Close raises FormClosing synchronously
            // and would otherwise cancel.
            this.allowClose = true;
            this.ForceClose = true;
            this.Close();
        }

        private void showToolStripItem_Click(object sender, EventArgs e)
        {
            this.ShowRoutine();
        }

        private void notifyIcon_DoubleClick(object sender, EventArgs e)
        {
            this.ShowRoutine();
        }

        /// <summary>
        /// The window may have been minimized before it was hidden, so after Show the state is
        /// reset to Normal and then raised.
        /// </summary>
        private void ShowRoutine()
        {
            base.Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The tray icon belongs to no container, so it goes with the form.
            if (disposing)
            {
                notifyIcon.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the tray icon is made visible immediately, so the app has a tray
        /// presence even when the window starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.notifyIcon = new NotifyIcon();
            this.mainTabControl = new TabControl();
            this.statusTab = new TabPage();
            this.settingsTab = new TabPage();
            this.cloudBackupTab = new TabPage();
            this.aboutTab = new TabPage();
            this.mainTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // notifyIcon
            // 
            this.notifyIcon.Visible = true;
            this.notifyIcon.DoubleClick += new EventHandler(this.notifyIcon_DoubleClick);
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.statusTab);
            this.mainTabControl.Controls.Add(this.settingsTab);
            this.mainTabControl.Controls.Add(this.aboutTab);
            this.mainTabControl.Location = new System.Drawing.Point(3, 3);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Dock = DockStyle.Fill;
            this.mainTabControl.TabIndex = 0;
            // 
            // statusTab
            // 
            this.statusTab.BackColor = System.Drawing.SystemColors.Control;
            this.statusTab.Location = new System.Drawing.Point(4, 22);
            this.statusTab.Name = "statusTab";
            this.statusTab.Padding = new Padding(3);
            this.statusTab.Size = new System.Drawing.Size(456, 215);
            this.statusTab.TabIndex = 0;
            this.statusTab.Text = "Status";
            // 
            // settingsTab
            // 
            this.settingsTab.BackColor = System.Drawing.SystemColors.Control;
            this.settingsTab.Location = new System.Drawing.Point(4, 22);
            this.settingsTab.Name = "settingsTab";
            this.settingsTab.Padding = new Padding(3);
            this.settingsTab.Size = new System.Drawing.Size(456, 226);
            this.settingsTab.TabIndex = 1;
            this.settingsTab.Text = "Settings";
            // 
            // cloudBackupTab
            // 
            this.cloudBackupTab.BackColor = System.Drawing.SystemColors.Control;
            this.cloudBackupTab.Location = new System.Drawing.Point(4, 22);
            this.cloudBackupTab.Name = "cloudBackupTab";
            this.cloudBackupTab.Padding = new Padding(3);
            this.cloudBackupTab.Size = new System.Drawing.Size(456, 226);
            this.cloudBackupTab.TabIndex = 2;
            this.cloudBackupTab.Text = "Cloud Backup";
            // 
            // aboutTab
            // 
            this.aboutTab.BackColor = System.Drawing.SystemColors.Control;
            this.aboutTab.Location = new System.Drawing.Point(4, 22);
            this.aboutTab.Name = "aboutTab";
            this.aboutTab.Size = new System.Drawing.Size(456, 226);
            this.aboutTab.TabIndex = 3;
            this.aboutTab.Text = "Help";
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(468, 245);
            this.Controls.Add(this.mainTabControl);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new EventHandler(this.Form1_Resize);
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
