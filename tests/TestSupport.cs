using System;
using System.IO;
using Xunit;

// The program's configuration lives at "../user.config" relative to the working folder, which is
// process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BelnoBex.Tests
{
    /// <summary>
    /// A fresh folder tree for one test: Work is the working folder (user.config lands in Root).
    /// </summary>
    public sealed class TempWorkingFolder : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();

        public TempWorkingFolder()
        {
            Root = Path.Combine(Path.GetTempPath(), "belnobex-tests", Guid.NewGuid().ToString("N"));
            Work = Path.Combine(Root, "work");
            Directory.CreateDirectory(Work);
            Directory.SetCurrentDirectory(Work);
            Container.Services.Config.ConfigStoreProvider.Reset();
            Container.Services.Config.Obsolete.ConfigProvider.instance = null;
        }

        public string Root { get; }
        public string Work { get; }
        public string ConfigFile => Path.Combine(Root, "user.config");

        public void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
