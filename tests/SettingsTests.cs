/*
 * Drives the settings screens through real WinForms views and recording views. Backup period and
 * account fields are set on real controls and expected back after a restart, which builds a new
 * app data provider in the same temporary working folder. Period labels are checked against their
 * day counts. Local destinations are added or removed through their presenters. JoinSettings links
 * a settings model to a props object so a chosen period is written straight into it, and the
 * add-local tests read props.BackupDestinations for the outcome.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Container.Models;
using Container.Models.Interfaces;
using Container.Presenters;
using Container.Presenters.Interfaces;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.Config;
using Container.Views;
using Container.Views.Interfaces;
using Xunit;

namespace BelnoBex.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// Shared by all tests; props and the recording views are made afresh per test because
        /// xUnit builds a new instance for each test.
        /// </summary>
        private static readonly BelnoBexStaticData staticData = new BelnoBexStaticData();
        private readonly BelnoBexConfigProps props = NewProps();
        private readonly FakeAddLocalView addView = new FakeAddLocalView();
        private readonly FakeTesterView tester = new FakeTesterView();

        private static BelnoBexConfigProps NewProps()
        {
            var props = new BelnoBexConfigProps();
            // Fills props with the program's defaults, as at first start.
            new ConfigPropsDefaulter(props, staticData).Run();
            return props;
        }

        // The provider as NativeApplication starts it, then the settings as MainForm joins them.
        private static BelnoBexAppDataProvider Start(ISettingsView view)
        {
            // Reset makes the new provider load the stored configuration again, which the restart
            // tests rely on.
            ConfigStoreProvider.Reset();
            var provider = new BelnoBexAppDataProvider(new string[0]);
            new ConfigPropsDefaulter(provider.ConfigProps, provider.StaticData).Run();
            provider.CustomSettingsPresenter.Run();
            JoinSettings(provider.ConfigProps, view, provider.CustomSettingsPresenter as ICustomSettingsPresenter);
            return provider;
        }

        private static void JoinSettings(IConfigProps props, ISettingsView view, ICustomSettingsPresenter custom)
        {
            var model = new SettingsModel(staticData, props);
            // A chosen period goes straight into props, where the restart tests expect it saved.
            model.BackupPeriodChanged += ts => props.BackupPeriod = ts;
            new SettingsPresenter(model, view, null, custom);
        }

        /// <summary>
        /// Searches nested controls too; Single throws unless exactly one control has the name.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        [Fact]
        public void ChosenPeriodIsSavedAndShownAfterRestart()
        {
            using (new TempWorkingFolder())
            {
                var view = new SettingsView();
                Start(view);
                var periods = Find<ComboBox>(view, "backupPeriodComboBox");
                // The defaulted period is shown as '3 days'.
                Assert.Equal("3 days", periods.SelectedItem);
                Assert.Equal("Account", Find<GroupBox>(view, "customSettingsGroupBox").Text);

                // Setting SelectedItem alone triggers the change; nothing is saved explicitly.
                periods.SelectedItem = "1 week";

                var again = new SettingsView();
                var provider = Start(again);
                Assert.Equal(TimeSpan.FromDays(7), provider.ConfigProps.BackupPeriod);
                Assert.Equal("1 week", Find<ComboBox>(again, "backupPeriodComboBox").SelectedItem);
            }
        }

        [Fact]
        public void AccountTypedIsSavedAndConfigChangesReachTheBoxes()
        {
            using (new TempWorkingFolder())
            {
                var view = new SettingsView();
                Start(view);
                // Typing into the boxes is enough for the values to reach the stored
                // configuration.
                Find<TextBox>(view, "loginTextBox").Text = "ann@example.com";
                Find<TextBox>(view, "passwordTextBox").Text = "secret";

                var again = new SettingsView();
                var saved = (BelnoBexConfigProps)Start(again).ConfigProps;
                Assert.Equal("ann@example.com", saved.Login);
                Assert.Equal("secret", saved.Password);
                Assert.Equal("secret", Find<TextBox>(again, "passwordTextBox").Text);

                // A change made on the props object must show up in the login box.
                saved.Login = "bob";
                Assert.Equal("bob", Find<TextBox>(again, "loginTextBox").Text);
            }
        }

        [Fact]
        public void PeriodLabelsMapBothWaysAndAStoredPeriodWithoutLabelThrows()
        {
            var view = new FakeSettingsView();
            JoinSettings(props, view, null);

            var days = new List<double>();
            // Each offered label is chosen in turn and its period recorded, and a freshly joined
            // view must show that label as current.
            foreach (string label in view.Periods)
            {
                view.Choose(label);
                days.Add(props.BackupPeriod.Value.TotalDays);
                var shown = new FakeSettingsView();
                JoinSettings(props, shown, null);
                Assert.Equal(label, shown.Current);
            }
            // Labels map, in their listed order, to 1, 3, 7, 14 and 30 days; '1 week' gives 7.
            Assert.Equal(new double[] { 1, 3, 7, 14, 30 }, days);

            props.BackupPeriod = TimeSpan.FromDays(2);
            // Two days has no label, so joining a view throws.
            Assert.Throws<InvalidOperationException>(() => JoinSettings(props, new FakeSettingsView(), null));
        }

        /// <summary>
        /// Added destinations are appended to props; the tester uses addView as its parent.
        /// </summary>
        private AddLocalBackupDestinationPresenter JoinAddLocal(string tempDir)
        {
            var model = new AddLocalBackupDestinationModel(staticData.Texts.DefaultLocalBackupName, props.BackupDestinations);
            model.AddLocalBackupDestination += lbd => props.BackupDestinations.Add(lbd);
            return new AddLocalBackupDestinationPresenter(model, addView,
                new AccessibilityTesterPresenter(tempDir, tester, addView, staticData.Texts));
        }

        [Fact]
        public async Task LocalDestinationIsAddedAfterAPassingTest()
        {
            using (var folder = new TempWorkingFolder())
            {
                    var presenter = JoinAddLocal(Path.Combine(folder.Root, "tmp"));

                presenter.Run();
                string target = Path.Combine(folder.Root, "backup");
                // ClickOk runs the accessibility test first and configures only after it passes.
                Assert.True(await addView.ClickOk(target));

                var added = (LocalBackupDestination)Assert.Single(props.BackupDestinations);
                Assert.Equal(("My Local Backup", target), (added.Name, added.FullPath));
                Assert.Equal("progress success hide", tester.Shown.Trim());
                presenter.Run();
                // With the default name now taken, the next run proposes a different one.
                Assert.NotEqual("My Local Backup", addView.Name);
            }
        }

        [Fact]
        public async Task FailingTestKeepsTheDestinationOutAndTheResultShown()
        {
            using (var folder = new TempWorkingFolder())
            {
                    JoinAddLocal(Path.Combine(folder.Root, "tmp")).Run();
                string file = Path.Combine(folder.Root, "a file");
                // The target is an existing file, and the accessibility test is expected to fail
                // on it.
                File.WriteAllText(file, "x");

                Assert.False(await addView.ClickOk(file));

                Assert.Empty(props.BackupDestinations);
                // No 'hide' after a failure, so the result stays on screen.
                Assert.Equal("progress failure", tester.Shown.Trim());
            }
        }

        [Fact]
        public void RemovedDestinationLeavesConfigurationAndList()
        {
            props.BackupDestinations.Add(new LocalBackupDestination(1, "/tmp/a", "A", true));
            props.BackupDestinations.Add(new LocalBackupDestination(2, "/tmp/b", "B", true));
            var model = new BackupDestinationsModel(new ReadOnlyCollection<IBackupDestination>(props.BackupDestinations));
            model.BackupDestinationRemovalRequired += d => props.BackupDestinations.Remove(d);
            // Removal goes round a loop: the model asks for removal, props drops the entry, and
            // its change event pushes the new list back to the model, which updates the view.
            props.BackupDestinationsChanged += () => ((IBackupDestinationsModelIn)model).BackupDestinationsChanged(
                new ReadOnlyCollection<IBackupDestination>(props.BackupDestinations));
            var view = new FakeDestinationsView();
            new BackupDestinationsPresenter(model, view, null);

            // Listed[0] is destination A.
            view.Remove(view.Listed[0]);

            Assert.Equal("B", Assert.Single(props.BackupDestinations).Name);
            Assert.Equal("B", Assert.Single(view.Listed).Name);
        }

        private class FakeSettingsView : ISettingsView
        {
            public List<string> Periods;
            public string Current;
            public event Action ShowBackupDestinationsRequested;
            public event Action<string> BackupPeriodChanged;

            public void Setup(List<string> periods, string current, string groupName, ICustomSettingsView control)
            {
                Periods = periods;
                Current = current;
            }

            /// <summary>
            /// Raises the presenter's handler with the label, as picking it in the real combo box
            /// would.
            /// </summary>
            public void Choose(string period) => BackupPeriodChanged(period);
        }

        // Does what the real dialog's OK does with the verify box ticked.
        private class FakeAddLocalView : IAddLocalBackupDestinationView
        {
            public string Name;
            public event Action<string, string> BackupDestinationConfigured;
            public event Action<AccessibilityTestArgs> TestAccessibility;

            public void ShowView(string defaultName) => Name = defaultName;

            /// <summary>
            /// Returns false without configuring when the test fails; otherwise reports the last
            /// shown default name with the path.
            /// </summary>
            public async Task<bool> ClickOk(string path)
            {
                var args = new AccessibilityTestArgs { RemotePath = path, HideOnSuccess = true };
                TestAccessibility(args);
                if (!await args.Result) return false;
                BackupDestinationConfigured(Name, path);
                return true;
            }
        }

        private class FakeTesterView : IAccessibilityTesterView
        {
            public string Shown = "";
            public void Initialize(object parent, Container.StaticData.ITexts texts) { }
            public void Initialize(string header, object parent) { }
            public void ShowView(bool isDialog) { }
            public void ShowTestInProgress() => Shown += "progress ";
            public void ShowTestSuccess() => Shown += "success ";
            public void ShowTestFailure() => Shown += "failure ";
            public void HideView() => Shown += "hide ";
        }

        private class FakeDestinationsView : IBackupDestinationsView
        {
            public List<IBackupDestination> Listed;
            public event Action<IBackupDestination> RemoveBackupDestination;
            public event Action AddBackupDestination;
            /// <summary>
            /// Copies the list, so later changes to the source do not show in Listed until the
            /// presenter sets it again.
            /// </summary>
            public void SetBackupDestinations(ReadOnlyCollection<IBackupDestination> list) => Listed = list.ToList();
            public void ShowView() { }
            public void Remove(IBackupDestination destination) => RemoveBackupDestination(destination);
        }
    }
}
