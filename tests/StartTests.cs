/*
 * Tests that replay the application's startup on configuration kept in a throwaway folder, plus
 * checks on several utilities. StartAsync repeats the startup steps in order: convert an
 * old-format config, apply defaults, do first-run setup once, then reset the store provider. Each
 * config test wraps its work in TempWorkingFolder, so it starts with no user.config and leaves
 * none behind. The remaining tests cover reading damaged or partial config, closing the splash
 * thread, relative path names, unique naming and the property proxies.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Container;
using Container.Services.BackupEngine.BackupDestinations;
using Container.Services.Config;
using Container.Services.FirstRunner;
using Utils;
using Xunit;

namespace BelnoBex.Tests
{
    public class StartTests
    {
        /// <summary>
        /// What NativeApplication.Start and the first StartProcessing do with the provider's configuration.
        /// </summary>
        private static async Task<BelnoBexAppDataProvider> StartAsync()
        {
            var provider = new BelnoBexAppDataProvider(new string[0]);
            // Conversion runs before the defaulter, so values from an old-format file, such as the
            // path and period checked in OldFormatIsConvertedAndRewritten, are already in
            // ConfigProps when defaults are applied.
            provider.ConfigConverter.ConvertIfNecessary(provider.ConfigProps);
            new ConfigPropsDefaulter(provider.ConfigProps, provider.StaticData).Run();
            // On the second call in the first test the flag read back from the file is true, so
            // FirstRunner is skipped and the single destination asserted there must come from the
            // first call.
            if (provider.ConfigProps.FirstRunInitPerformed.Value == false)
            {
                await new FirstRunner(provider.ConfigProps.BackupDestinations, provider.StaticData.Texts.DefaultLocalBackupName).Run();
                provider.ConfigProps.FirstRunInitPerformed = true;
            }
            // Resetting here means the next StartAsync in the same test has to read back what this
            // one saved, rather than reuse state still held by ConfigStoreProvider.
            ConfigStoreProvider.Reset();
            return provider;
        }

        [Fact]
        public async Task FirstStartWritesDefaultsThatTheNextStartReadsBack()
        {
            using (var folder = new TempWorkingFolder())
            {
                var first = await StartAsync();
                Assert.True(File.Exists(folder.ConfigFile));

                var second = await StartAsync();
                var destination = Assert.Single(second.ConfigProps.BackupDestinations);
                Assert.Equal("My Local Backup", destination.Name);
                Assert.Equal(TimeSpan.FromDays(3), second.ConfigProps.BackupPeriod);
                // The id has three characters, and the second start keeps the first start's id
                // instead of creating a new one.
                Assert.Equal(3, second.ConfigProps.InstallId.Length);
                Assert.Equal(first.ConfigProps.InstallId, second.ConfigProps.InstallId);
            }
        }

        [Fact]
        public async Task OldFormatIsConvertedAndRewritten()
        {
            using (var folder = new TempWorkingFolder())
            {
                // The old layout has a configuration root and one bare destination path. The test
                // expects one LocalBackupDestination named "Local Backup" and the file rewritten
                // with the BelnoBexConfigProps root.
                File.WriteAllText(folder.ConfigFile,
                    "<configuration><BackupDestination>/tmp/old backup</BackupDestination><BackupPeriod>7.00:00:00</BackupPeriod></configuration>");

                var provider = await StartAsync();

                var destination = (LocalBackupDestination)provider.ConfigProps.BackupDestinations[0];
                Assert.Equal("Local Backup", destination.Name);
                Assert.Equal("/tmp/old backup", destination.FullPath);
                Assert.Equal(TimeSpan.FromDays(7), provider.ConfigProps.BackupPeriod);
                Assert.Contains("<BelnoBexConfigProps", File.ReadAllText(folder.ConfigFile));
            }
        }

        [Fact]
        public void ConfigWithoutADestinationListKeepsItsOtherSettings()
        {
            using (var folder = new TempWorkingFolder())
            {
                var store = new ConfigStore(typeof(BelnoBexConfigProps));
                // Saved before the defaults have given it a list, so the list is written as nil.
                store.Save(new BelnoBexConfigProps { BackupPeriod = TimeSpan.FromDays(7), Login = "ann" });

                var props = (BelnoBexConfigProps)store.Read();

                Assert.Equal((TimeSpan?)TimeSpan.FromDays(7), props.BackupPeriod);
                Assert.Equal("ann", props.Login);
                // A list written as nil reads back as an empty list, not null, and the other saved
                // values are kept.
                Assert.Empty(props.BackupDestinations);
            }
        }

        [Fact]
        public void SplashHiddenAtOnceStillCloses()
        {
            SplashRunner.Show();
            SplashRunner.Hide();

            // Reads the private static thread by reflection. Join returns false after 10 seconds
            // if the splash thread is still alive, so a Hide issued straight after Show must still
            // end it.
            var thread = (Thread)typeof(SplashRunner).GetField("thread", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.True(thread.Join(TimeSpan.FromSeconds(10)));
        }

        [Fact]
        public void UnreadableConfigGivesEmptyConfig()
        {
            using (var folder = new TempWorkingFolder())
            {
                // The XML is cut off mid-element, and Read must return an object with unset
                // properties instead of throwing.
                File.WriteAllText(folder.ConfigFile, "<BelnoBexConfigProps><BackupPeriod>");
                var props = (BelnoBexConfigProps)new ConfigStore(typeof(BelnoBexConfigProps)).Read();
                Assert.Null(props.BackupPeriod);
            }
        }

        [Fact]
        public void RelativeNamesComeOutWithSlashesFromEitherSeparator()
        {
            string root = Path.Combine(Path.GetTempPath(), "Base Dir");
            // The root is given with backslashes and the file with forward slashes, yet the result
            // uses '/' only. A trailing slash on a directory is dropped, and a path outside the
            // root throws.
            Assert.Equal("a/B.txt", DirectoryUtils.GetRelativeFileName(root.Replace("/", "\\"), Path.Combine(root, "a", "B.txt")));
            Assert.Equal("a/b", DirectoryUtils.GetRelativeDirectoryName(root, Path.Combine(root, "a", "b") + "/"));
            Assert.Throws<InvalidOperationException>(() => DirectoryUtils.GetRelativeFileName(root, "/elsewhere/x.txt"));
        }

        [Fact]
        public void UniqueNameSkipsTakenNames()
        {
            Assert.Equal("My Dropbox", UniqueNameCreator.GetUniqueName(new[] { "Other" }.ToList(), "My Dropbox"));
            // "My Dropbox" and "My Dropbox 2" are taken, so suffix 3 is the first free one. An
            // untaken name comes back unchanged.
            Assert.Equal("My Dropbox 3", UniqueNameCreator.GetUniqueName(new[] { "My Dropbox", "My Dropbox 2" }.ToList(), "My Dropbox"));
        }

        [Fact]
        public void PropertyProxyValueComesFromTheGetterAndOutProxyReturnsTheAnswer()
        {
            var proxy = new PropertyProxy<long?>();
            long? changed = null;
            proxy.Changed += v => changed = v;
            proxy.Change(5);
            Assert.Equal(5, changed);
            Assert.Equal(5, proxy.Value);
            // Once a Getter is set, Value returns its result (9) instead of the 5 stored by
            // Change.
            proxy.Getter = () => 9;
            Assert.Equal(9, proxy.Value);

            var outProxy = new PropertyProxyOut<int>();
            outProxy.Fired += () => 42;
            // Fire returns the value the Fired handler produced.
            Assert.Equal(42, outProxy.Fire());
        }
    }
}
