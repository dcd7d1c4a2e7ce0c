/*
 * xUnit tests that drive the backup pipeline end to end. A performer fetches an account's files
 * from a local stub server, a converter maps its commands to destination-relative sync commands,
 * and a syncer applies them to local destinations, scheduled or on demand. Other tests cover a run
 * larger than 2 GiB, the user-facing texts for failed runs, and the converter's path mapping. Each
 * test works inside a temporary folder disposed at its end. The Performer helper points the
 * performer at the server through a process-wide environment variable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Container;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.BackupEngine.Sync;
using Xunit;

namespace BelnoBex.Tests
{
    public class BackupTests
    {
        [Fact]
        public async Task ScheduledRunAndRunNowFollowTheAccount()
        {
            using (var t = new TempWorkingFolder())
            {
                string account = Path.Combine(t.Root, "account");
                Write(account, "a/one.txt", "one");
                Write(account, "a/two.txt", "two");
                Write(account, "b/three.txt", "three");
                using (var server = new StubServer(account, Credentials))
                {
                    int port = server.Port;
                    string local = Path.Combine(t.Root, "local"), copy = Path.Combine(t.Root, "copy");
                    // Both destinations take part in every run, so each root is checked after each
                    // run below.
                    var destinations = new ObservableCollection<IBackupDestination> {
                        new LocalBackupDestination(1, local, "My Local Backup", true), new LocalBackupDestination(2, copy, "Copy", true) };
                    var provider = new ReferenceBackupDestinationProvider(Path.Combine(t.Root, "tmp"));
                    var scheduler = new BackupScheduler(
                        new BackupEngine(Performer(port, "ann", "secret"), new DataCommandConverter(), new DataSyncer(), provider), destinations);
                    var results = new List<BackupCompletedResult>();
                    var stop = new CancellationTokenSource();
                    // Each completion is recorded. The first one also cancels the token the
                    // scheduler was started with, so the awaited StartScheduler call can finish
                    // after one run.
                    scheduler.BackupCompleted += r => { results.Add(r); stop.Cancel(); };

                    // Nothing is due yet, so the schedule runs at once.
                    await scheduler.StartScheduler(stop.Token, null, null, TimeSpan.FromMinutes(1), TimeSpan.FromDays(3));

                    BackupCompletedState first = results[0].BackupCompletedState;
                    Assert.Null(results[0].Exception);
                    // The first run backs up all three files: 3 + 3 + 5 bytes for one, two and
                    // three, 11 in all.
                    Assert.Equal(11, first.BackedBytesOnTheLastRun);
                    // The next run is set exactly one period, the 3 days passed in, after the last
                    // one.
                    Assert.Equal(TimeSpan.FromDays(3), first.NextBackupAt - first.LastBackupAt);
                    foreach (string root in new[] { local, copy })
                    {
                        Assert.Equal("two", File.ReadAllText(Path.Combine(root, "a", "two.txt")));
                        Assert.Equal("three", File.ReadAllText(Path.Combine(root, "b", "three.txt")));
                    }

                    Write(account, "a/one.txt", "one, changed");
                    File.Delete(Path.Combine(account, "a", "two.txt"));
                    Write(account, "b/four.txt", "four");

                    await scheduler.RunBackupAsync();

                    Assert.Null(results[1].Exception);
                    // The expected figure matches the change since the last run. one.txt grows
                    // from 3 to 12 bytes (+9), four.txt is new (+4) and two.txt is gone (-3), 10
                    // in all.
                    Assert.Equal(9 + 4 - 3, results[1].BackupCompletedState.BackedBytesOnTheLastRun);
                    foreach (string root in new[] { local, copy })
                    {
                        Assert.Equal("one, changed", File.ReadAllText(Path.Combine(root, "a", "one.txt")));
                        // The deletion in the account reaches both destinations.
                        Assert.False(File.Exists(Path.Combine(root, "a", "two.txt")));
                        Assert.Equal("four", File.ReadAllText(Path.Combine(root, "b", "four.txt")));
                        Assert.Equal("three", File.ReadAllText(Path.Combine(root, "b", "three.txt")));
                    }
                }
            }
        }

        [Fact]
        public async Task ARunOfMoreThan2GiBReportsItsFullSize()
        {
            using (var t = new TempWorkingFolder())
            {
                var local = new LocalBackupDestination(1, Path.Combine(t.Root, "local"), "My Local Backup", true);
                var engine = new BackupEngine(new SparseFilePerformer(), new DataCommandConverter(), new DataSyncer(),
                    new ReferenceBackupDestinationProvider(Path.Combine(t.Root, "tmp")));

                BackupResult result = await engine.BackupAsync(new List<IBackupDestination> { local }, CancellationToken.None);

                // 3L << 30 is 3,221,225,472 bytes, above int.MaxValue (2,147,483,647), so the
                // reported size would not fit a 32-bit count.
                Assert.Equal(3L << 30, result.BytesBackedOnTheLastRun);
            }
        }

        /// <summary>
        /// Backs up one 3 GiB file, written sparse so that it takes no room on the disk.
        /// </summary>
        private class SparseFilePerformer : IBackupPerformer
        {
            public Task<List<BackupResultDataCommand>> MakeBackupAsync(string downloadDirectory, CancellationToken cancellationToken)
            {
                string path = Path.Combine(downloadDirectory, "big.bin");
                using (FileStream file = File.Create(path))
                {
                    // SetLength sets the file's size without writing any bytes.
                    file.SetLength(3L << 30);
                }
                // A single Create command for the file, as if the performer had downloaded it.
                return Task.FromResult(new List<BackupResultDataCommand> {
                    new BackupResultDataCommand(new DataCommandParams(Sourceable.Yes, Command.Create, DataType.File), path) });
            }
        }

        [Fact]
        public async Task FailedRunsGiveTheUserATextToActOn()
        {
            using (var t = new TempWorkingFolder())
            {
                var texts = new BelnoBexTexts();
                string message;

                // Port 1 serves only as an address here. The empty password is what must produce
                // this BackupErrorException and its request for credentials.
                Exception noPassword = await Assert.ThrowsAsync<BackupErrorException>(() => Performer(1, "ann", "").MakeBackupAsync(t.Work, CancellationToken.None));
                Assert.True(texts.TryGetFriendlyMessageForException(noPassword, out message));
                Assert.Equal("Please enter the account's login and password in Settings.", message);

                Directory.CreateDirectory(Path.Combine(t.Root, "account"));
                int port;
                using (var server = new StubServer(Path.Combine(t.Root, "account"), Credentials))
                {
                    port = server.Port;
                    // The server accepts only ann with password secret, so the password "wrong"
                    // gets refused.
                    Exception refused = await Assert.ThrowsAsync<BackupErrorException>(() => Performer(port, "ann", "wrong").MakeBackupAsync(t.Work, CancellationToken.None));
                    Assert.True(texts.TryGetFriendlyMessageForException(refused, out message));
                    Assert.Equal("Wrong login or password. Please check them in Settings.", message);
                }

                // The server is disposed by now, so the same port refuses the connection. The
                // assertion wants the WebException itself, not a wrapped one.
                Exception offline = await Assert.ThrowsAsync<WebException>(() => Performer(port, "ann", "secret").MakeBackupAsync(t.Work, CancellationToken.None));
                Assert.True(texts.TryGetFriendlyMessageForException(offline, out message));
                Assert.Equal("Unable to connect to Internet. Please check your connection.", message);
            }
        }

        [Fact]
        public async Task ConverterGivesDestinationPathsForThePerformersCommands()
        {
            string basePath = Path.Combine(Path.GetTempPath(), "Backup");
            string report = Path.Combine(basePath, "Docs", "Report.TXT");
            var commands = new List<BackupResultDataCommand> {
                new BackupResultDataCommand(new DataCommandParams(Sourceable.Yes, Command.Update, DataType.File), report),
                new BackupResultDataCommand(new DataCommandParams(Sourceable.No, Command.Delete, DataType.File), Path.Combine(basePath, "old.txt")) };

            List<DataSyncCommand> sync = await new DataCommandConverter().Convert(basePath + Path.DirectorySeparatorChar, commands);

            Assert.Equal(report, sync[0].SourcePath);
            // The relative path comes back with '/' and in lower case, though the file is
            // Docs/Report.TXT.
            Assert.Equal("docs/report.txt", sync[0].DestinationRelativePath);
            Assert.Equal(Command.Update, sync[0].Params.Command);
            Assert.Equal("old.txt", sync[1].DestinationRelativePath);
            // The delete keeps Sourceable.No and maps to old.txt, although no such file was ever
            // created.
            Assert.Equal(Sourceable.No, sync[1].Params.Sourceable);

            // A command outside the download directory stops the whole run.
            commands.Add(new BackupResultDataCommand(new DataCommandParams(Sourceable.Yes, Command.Create, DataType.File), Path.Combine(Path.GetTempPath(), "elsewhere.txt")));
            // elsewhere.txt sits beside the Backup folder in the temp folder, not under it.
            await Assert.ThrowsAsync<InvalidOperationException>(() => new DataCommandConverter().Convert(basePath, commands));
        }

        /// <summary>
        /// Arguments handed to StubServer. The performer is let in only as ann with password
        /// secret.
        /// </summary>
        const string Credentials = "--user ann --password secret";

        static BelnoBexBackupPerformer Performer(int port, string login, string password)
        {
            // Sets the process-wide variable from which the performer takes its service address,
            // so it connects to the given port.
            Environment.SetEnvironmentVariable("BELNOBEX_SERVICE_URL", "http://127.0.0.1:" + port + "/");
            return new BelnoBexBackupPerformer(new BelnoBexConfigProps { Login = login, Password = password }, new BelnoBexStaticData());
        }

        static void Write(string root, string relative, string text)
        {
            string path = Path.Combine(root, relative);
            // Creating the parent folders first lets nested names such as a/one.txt be written
            // into an empty root.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }
}
