/*
 * Runs Dropbox backups end to end against a local folder named by the DROPBOX_STUB_FOLDER
 * environment variable, where the assertions read the mirrored files. A backup engine is built
 * from a scripted performer whose reported writes and deletes are replayed into the destinations.
 * An add-destination presenter is driven through connect, accessibility test and configuration,
 * and the saved configuration is read back as at a restart. The scripted performer writes each
 * file with its own relative name as content, so sizes and contents can be checked exactly.
 * Hand-written views turn the presenter's event subscriptions into public delegates the tests
 * invoke directly, and record in call order what the presenter shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Container.Models;
using Container.Presenters;
using Container.Presenters.Interfaces;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.BackupEngine.Sync;
using Container.Services.Config;
using Container.StaticData;
using Container.Views.Interfaces;
using Xunit;

namespace BelnoBex.Tests
{
    public class DropboxTests
    {
        [Fact]
        public async Task BackupIsReplayedToDropboxAndThroughATemporaryReferenceWhenAlone()
        {
            using (var t = new TempWorkingFolder())
            {
                // Both folders live under the temporary root; the temp reference folder must be
                // gone once a cloud-only backup has finished.
                string dropbox = Path.Combine(t.Root, "dropbox"), temp = Path.Combine(t.Root, "Temp Reference");
                // Environment variables are process-wide, so the other Dropbox test sets this
                // again for its own root.
                Environment.SetEnvironmentVariable("DROPBOX_STUB_FOLDER", dropbox);
                var local = new LocalBackupDestination(0, Path.Combine(t.Root, "My Backups"), "My Local Backup", true);
                // The remote path's two segments become nested folders under the dropbox folder in
                // the checks below.
                var cloud = new DropboxBackupDestination("/Obladex/BelnoBex", 1, BackupDestinationType.Dropbox, "My Dropbox", "token", true);
                var performer = new FakePerformer();
                // Internal to Container: created as MainForm creates it, by its name.
                var provider = (IReferenceBackupDestinationProvider)Activator.CreateInstance(
                    typeof(BackupEngine).Assembly.GetType("Container.Services.BackupEngine.ReferenceBackupDestinationProvider"), temp);
                // The engine gets the converter that is tested on its own below, a syncer, and the
                // provider of the temporary reference folder.
                var engine = new BackupEngine(performer, new DataCommandConverter(), new DataSyncer(), provider);
                // A destination that nothing has been synced to yet reports zero used bytes.
                Assert.Equal(0, await cloud.GetBackupDestinationUsedSpaceBytesAsync());

                // Each name is both the relative path and the file content: 'Docs/Report.TXT' is
                // 15 characters and 'Top.txt' is 7, 22 bytes in all.
                performer.Writes = new[] { "Docs/Report.TXT", "Top.txt" };
                await engine.BackupAsync(new List<IBackupDestination> { local, cloud }, CancellationToken.None);

                string root = Path.Combine(dropbox, "Obladex", "BelnoBex");
                // Paths arrive lower-cased on the Dropbox side, so Docs/Report.TXT lands as
                // docs/report.txt, while the content keeps the original casing.
                Assert.Equal("Docs/Report.TXT", File.ReadAllText(Path.Combine(root, "docs", "report.txt")));
                Assert.Equal("Top.txt", File.ReadAllText(Path.Combine(root, "top.txt")));
                // 15 + 7 = 22 bytes, the two written files.
                Assert.Equal(22, await cloud.GetBackupDestinationUsedSpaceBytesAsync());

                // Writes and Deletes persist on the performer between runs, so both are replaced
                // before the second run.
                performer.Writes = new[] { "New.txt" };
                performer.Deletes = new[] { "Docs/Report.TXT" };
                // Only the cloud destination this time, the case the test name calls alone.
                await engine.BackupAsync(new List<IBackupDestination> { cloud }, CancellationToken.None);

                Assert.False(File.Exists(Path.Combine(root, "docs", "report.txt")));
                Assert.True(File.Exists(Path.Combine(root, "new.txt")));
                // With no local destination in the list, the performer was given the provider's
                // temporary reference folder as its download directory.
                Assert.Equal(temp, performer.LastDownloadDirectory);
                // That folder has been removed again by the time BackupAsync returns.
                Assert.False(Directory.Exists(temp));
            }
        }

        [Fact]
        public async Task DropboxDestinationIsAddedAfterConnectingAndATestAndSurvivesARestart()
        {
            using (var t = new TempWorkingFolder())
            {
                Environment.SetEnvironmentVariable("DROPBOX_STUB_FOLDER", Path.Combine(t.Root, "dropbox"));
                var staticData = new BelnoBexStaticData();
                // The same store is used to read at start, to save, and to read again as after a
                // restart.
                IConfigStore store = ConfigStoreProvider.Get(typeof(BelnoBexConfigProps));
                var props = (BelnoBexConfigProps)store.Read();
                new ConfigPropsDefaulter(props, staticData).Run();
                var view = new FakeAddView();
                var tester = new FakeTesterView();
                // No parent view is given; the tester draws its states on the recording tester
                // view and is handed the tmp folder under the root.
                new AddDropboxBackupDestinationPresenter(new AddDropboxBackupDestinationModel(props, staticData.Texts), view, null,
                    new FakeAuthPresenter(), new AccessibilityTesterPresenter(Path.Combine(t.Root, "tmp"), tester, view, staticData.Texts)).Run();

                // Run hands the view the fixed and changeable parts of the remote path and shows
                // it with the default name.
                Assert.Equal(("My Dropbox", "Obladex", "BelnoBex"), (view.DefaultName, view.FixedPath, view.ChangeablePath));
                // Invokes the presenter's connect handler directly; afterwards the connect button
                // must be disabled.
                view.ConnectToDropbox();
                Assert.False(view.ConnectEnabled);
                // HideOnSuccess makes the tester close its view after a passing test, which is why
                // 'hide' follows 'success'.
                var args = new AccessibilityTestArgs { RemotePath = "/Obladex/BelnoBex", HideOnSuccess = true };
                view.TestAccessibility(args);
                Assert.True(await args.Result);
                Assert.Equal("progress success hide", tester.Shown.Trim());
                // Configuring with the default name adds the destination to props, the single
                // entry read back below.
                view.BackupDestinationConfigured(new DropboxBackupDestinationParams { FullDropboxPath = "/Obladex/BelnoBex", Name = view.DefaultName });

                // Saved as the program saves on every change, and read back as on the next start.
                store.Save(props);
                // Single throws if the reread configuration holds no destination or more than one.
                var saved = (DropboxBackupDestination)((BelnoBexConfigProps)store.Read()).BackupDestinations.Single();
                // The token starts empty in the auth presenter, so a saved token shows that
                // connecting ran it and that the token survived the save.
                Assert.Equal(("My Dropbox", "/Obladex/BelnoBex", "stub-token-code", BackupDestinationType.Dropbox), (saved.Name, saved.FullPath, saved.AccessToken, saved.Type));
            }
        }

        [Fact]
        public async Task ConverterGivesDirectoryCommandsRelativeToTheBase()
        {
            string basePath = Path.Combine(Path.GetTempPath(), "Backup");
            // The created directory ends with '/'; the deleted one has no trailing separator.
            var commands = new List<BackupResultDataCommand> {
                new BackupResultDataCommand(new DataCommandParams(Sourceable.No, Command.Create, DataType.Directory), Path.Combine(basePath, "Docs", "New") + "/"),
                new BackupResultDataCommand(new DataCommandParams(Sourceable.No, Command.Delete, DataType.Directory), Path.Combine(basePath, "Old")) };

            List<DataSyncCommand> sync = await new DataCommandConverter().Convert(basePath, commands);

            // Relative paths are lower-cased and lose the trailing separator: <base>/Docs/New/
            // becomes docs/new.
            Assert.Equal(new[] { "docs/new", "old" }, sync.Select(c => c.DestinationRelativePath));
            // The source path keeps its casing and ends with the platform separator even though
            // the input ended with '/'.
            Assert.Equal(Path.Combine(basePath, "Docs", "New") + Path.DirectorySeparatorChar, sync[0].SourcePath);
        }

        /// <summary>
        /// Turns the scripted Writes and Deletes into backup result commands. Each write is really
        /// created under the download directory and reported as a sourceable file creation. Each
        /// delete is only reported, as a non-sourceable file deletion under the same directory.
        /// </summary>
        private class FakePerformer : IBackupPerformer
        {
            public string[] Writes = new string[0], Deletes = new string[0];
            public string LastDownloadDirectory;

            public Task<List<BackupResultDataCommand>> MakeBackupAsync(string downloadDirectory, CancellationToken cancellationToken)
            {
                // Recorded so the test can see which directory the engine supplied.
                LastDownloadDirectory = downloadDirectory;
                var result = new List<BackupResultDataCommand>();
                foreach (string name in Writes)
                {
                    string path = Path.Combine(downloadDirectory, name);
                    // Subfolders such as Docs must exist before the file can be written.
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, name);
                    result.Add(new BackupResultDataCommand(new DataCommandParams(Sourceable.Yes, Command.Create, DataType.File), path));
                }
                foreach (string name in Deletes)
                {
                    result.Add(new BackupResultDataCommand(new DataCommandParams(Sourceable.No, Command.Delete, DataType.File), Path.Combine(downloadDirectory, name)));
                }
                return Task.FromResult(result);
            }
        }

        /// <summary>
        /// Run blocks on the OAuth code flow and keeps its access token; GetAccessToken returns an
        /// empty string until Run has been called.
        /// </summary>
        private class FakeAuthPresenter : IDropboxAuthPresenter
        {
            private string token = string.Empty;
            public void Run() => token = Dropbox.Api.DropboxOAuth2Helper.ProcessCodeFlowAsync("code", "key").Result.AccessToken;
            public string GetAccessToken() => token;
        }

        /// <summary>
        /// Each interface event is implemented explicitly. Add chains the handler onto the public
        /// delegate of the same name so the test can call it, and remove does nothing, so a handler
        /// once added stays.
        /// </summary>
        private class FakeAddView : IAddDropboxBackupDestinationView
        {
            public string DefaultName, FixedPath, ChangeablePath;
            public bool ConnectEnabled = true;
            public Action<DropboxBackupDestinationParams> BackupDestinationConfigured;
            public Action<AccessibilityTestArgs> TestAccessibility;
            public Action ConnectToDropbox;

            public void Initialize(ITexts texts, object parentView, string dropboxFixedPath, string defaultDropboxChangeablePath)
            {
                FixedPath = dropboxFixedPath;
                ChangeablePath = defaultDropboxChangeablePath;
            }
            public void ShowView(string defaultName) => DefaultName = defaultName;
            public void SetConnectToDropboxButtonState(bool enabled) => ConnectEnabled = enabled;
            public void Initialize(string headerText, object parent) { }
            public void ShowView(bool isDialog = true) { }
            event Action<DropboxBackupDestinationParams> IAddDropboxBackupDestinationView.BackupDestinationConfigured { add { BackupDestinationConfigured += value; } remove { } }
            event Action<AccessibilityTestArgs> IAddDropboxBackupDestinationView.TestAccessibility { add { TestAccessibility += value; } remove { } }
            event Action IAddDropboxBackupDestinationView.ConnectToDropbox { add { ConnectToDropbox += value; } remove { } }
        }

        /// <summary>
        /// Appends one word per call to Shown, so the sequence of tester states can be compared as
        /// a single string.
        /// </summary>
        private class FakeTesterView : IAccessibilityTesterView
        {
            public string Shown = string.Empty;
            public void Initialize(object parentObject, ITexts texts) { }
            public void ShowTestInProgress() => Shown += "progress ";
            public void ShowTestSuccess() => Shown += "success ";
            public void ShowTestFailure() => Shown += "failure ";
            public void HideView() => Shown += "hide ";
            public void Initialize(string headerText, object parent) { }
            public void ShowView(bool isDialog = true) { }
        }
    }
}
