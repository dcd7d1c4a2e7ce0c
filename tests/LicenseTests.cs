/*
 * Checks that the licence controller lets backups run during the trial, stops them after it, and
 * refuses bad keys. Start wires a controller, status model, scheduler and connector together and
 * begins checking. The tests expect either one backup and an 'allowed' signal, or no backup and a
 * 'disallowed' signal. The key test drives the key-input presenter through a view whose Insert
 * returns a task that the presenter's error or close call completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Container;
using Container.HelpControl.InputLicense;
using Container.Models;
using Container.Services.BackupEngine;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.SpaceMonitor;
using Container.StaticData;
using Xunit;

namespace BelnoBex.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void TrialAllowsProcessingAndExpiredTrialDisallowsIt()
        {
            // An empty destination list is enough for the scheduler.
            var config = new BelnoBexConfigProps { BackupDestinations = new ObservableCollection<IBackupDestination>() };

            // First start: the trial begins now and lasts 30 days; the backup runs.
            var engine = new CountingEngine();
            // The test expects exactly one signal and one engine run by the time StartChecking
            // returns.
            Assert.Equal(new[] { "allowed" }, Start(config, engine));
            Assert.Equal(1, engine.Runs);
            LicenseInfo info = new LicenseController(new BelnoBexStaticData(), config).GetLicenseInfo();
            Assert.Equal(LicenseController.LicenseType.Trial, info.LicenseType);
            // Only dates are compared, so the check does not depend on the time of day.
            Assert.Equal(DateTime.Now.AddDays(30).Date, info.ExpireDateTime.Date);

            // The trial's start moved 31 days back: the status shows it and no backup runs.
            config.SystemProp = DateTime.Now.AddDays(-31).ToString("o");
            // A new engine, so the run count starts at zero.
            engine = new CountingEngine();
            Assert.Equal(new[] { "disallowed" }, Start(config, engine));
            Assert.Equal(0, engine.Runs);
        }

        [Fact]
        public async Task KeyDialogRefusesAnEmptyAndAnUnverifiedKey()
        {
            var config = new BelnoBexConfigProps { InstallId = "a1b" };
            var controller = new LicenseController(new BelnoBexStaticData(), config);
            // This first call records the trial in SystemProp, which is kept to show that a
            // refused key leaves it unchanged.
            controller.GetLicenseInfo();
            string trial = config.SystemProp;
            var view = new FakeLicenseView();
            new InputLicensePresenter(new InputLicenseModel(controller), view);

            // Whitespace alone is treated as no key.
            await view.Insert("  ");
            Assert.Equal("Please enter your license key.", view.Error);

            // Nothing here answers for the licence server, so the key is refused with the failure.
            await view.Insert("MADE-UP-KEY-1234");
            Assert.StartsWith("The license key could not be verified: ", view.Error);
            // A refused key keeps the dialog open.
            Assert.False(view.Closed);
            Assert.Equal(trial, config.SystemProp);
        }

        /// <summary>
        /// Joins a controller as NativeApplication (scheduler) and ServicesAndModelsConnector (status) do.
        /// </summary>
        private static List<string> Start(BelnoBexConfigProps config, CountingEngine engine)
        {
            var staticData = new BelnoBexStaticData();
            var controller = new LicenseController(staticData, config);
            var statusModel = ModelFactory.CreateStatusModel(staticData.Texts);
            var scheduler = new BackupScheduler(engine, config.BackupDestinations);
            var stop = new CancellationTokenSource();
            // Cancelling after the first completed backup keeps the scheduler from running more.
            scheduler.BackupCompleted += r => stop.Cancel();
            // An async lambda: StartScheduler runs up to its first pending await before the raise
            // returns.
            controller.ProcessingAllowed += async (o, e) => await scheduler.StartScheduler(stop.Token, null, null, TimeSpan.FromMinutes(1), TimeSpan.FromDays(3));
            // Disallowed processing cancels the same token, so the scheduler never starts a
            // backup.
            controller.ProcessingDisallowed += (o, e) => stop.Cancel();
            ServicesAndModelsConnector.Connect(config, statusModel, scheduler, new IdleSpaceMonitor(), controller, staticData);

            var signals = new List<string>();
            // Subscribed before StartChecking, so a signal raised during it is caught.
            statusModel.OperationsAllowed.Fired += () => signals.Add("allowed");
            statusModel.OperationsDisallowed.Fired += () => signals.Add("disallowed");
            controller.StartChecking();
            return signals;
        }

        /// <summary>
        /// Counts calls and finishes at once with an empty result.
        /// </summary>
        private class CountingEngine : IBackupEngine
        {
            public int Runs;

            public Task<BackupResult> BackupAsync(List<IBackupDestination> backupDestinations, CancellationToken cancellationToken)
            {
                Runs++;
                return Task.FromResult(new BackupResult(0));
            }
        }

        /// <summary>
        /// Its event never fires and Start completes at once, so no space calculation takes part.
        /// </summary>
        private class IdleSpaceMonitor : ISpaceMonitor
        {
            public event Action<CalculationCompletedArgs> CalculationCompleted { add { } remove { } }
            public Task Start(IBackupDestination backupDestinationToMonitor, IStaticData staticData) { return Task.CompletedTask; }
            public void Stop() { }
        }

        private class FakeLicenseView : IInputLicenseView
        {
            private TaskCompletionSource<bool> answered;

            public event Action KeyInserted;
            public string Key { get; private set; }
            public string Error { get; private set; }
            public bool Closed { get; private set; }

            /// <summary>
            /// Makes a fresh completion source for each key before KeyInserted is raised, since the
            /// presenter may answer within the raise. The returned task finishes on ShowError or
            /// CloseView.
            /// </summary>
            public Task Insert(string key)
            {
                answered = new TaskCompletionSource<bool>();
                Key = key;
                KeyInserted();
                return answered.Task;
            }

            public void ShowView() { }
            public void CloseView() { Closed = true; answered.SetResult(true); }
            public void ShowError(string message) { Error = message; answered.SetResult(true); }
            public void Dispose() { }
        }
    }
}
