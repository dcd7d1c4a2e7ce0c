using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

    /// <summary>
    /// stubs/server.py serving a folder on a free port of this machine (its arguments after the
    /// port, e.g. credentials, as given); stopped on Dispose.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        private readonly Process process;

        public StubServer(string folder, string arguments = "")
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // CodeBase: the runner may load a shadow copy from elsewhere.
            string root = Path.GetDirectoryName(new Uri(typeof(StubServer).Assembly.CodeBase).LocalPath);
            while (!File.Exists(Path.Combine(root, "stubs", "server.py")))
            {
                root = Path.GetDirectoryName(root);
            }

            process = Process.Start(new ProcessStartInfo("python3", $"stubs/server.py \"{folder}\" --port {Port} {arguments}")
                { WorkingDirectory = root, UseShellExecute = false, RedirectStandardError = true });
            process.BeginErrorReadLine();
            for (int i = 0; ; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port)) return;
                }
                catch (SocketException) when (i < 50)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public int Port { get; }

        public string Url => "http://127.0.0.1:" + Port;

        public void Dispose()
        {
            process.Kill();
            process.WaitForExit();
        }
    }
}
