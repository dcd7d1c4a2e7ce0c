/*
 * Checks the help features that reach the network. Support tickets and feedback are sent through a
 * local SMTP listener that requires STARTTLS, and invalid input or an unreachable server lead to
 * the view's error paths. The update checker and updater are run against a local server over a
 * temporary folder. The SMTP address is passed in the BELNOBEX_SMTP_SERVER environment variable,
 * and certificate validation is pinned to the test certificate for the span of one send. One
 * recording view serves both dialogs and turns the presenter's final call into the text of a task
 * the test awaits.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Container;
using Container.HelpControl.Feedback;
using Container.HelpControl.SupportTicket;
using Xunit;

namespace BelnoBex.Tests
{
    public class HelpTests
    {
        private readonly BelnoBexStaticData staticData = new BelnoBexStaticData();
        /// <summary>
        /// A fixed install id, so the mail bodies can be checked for it.
        /// </summary>
        private readonly BelnoBexConfigProps configProps = new BelnoBexConfigProps() { InstallId = "Q7Z" };

        [Fact]
        public async Task TicketIsMailedAndItsNumberShown()
        {
            // Braces and a percent sign in the subject must reach the mail unchanged.
            var view = new FakeView() { Subject = "Backup stops at {50%}", Details = "It stops at 50%.", Name = "Ann", Email = "ann@example.com" };
            new CreateSupportTicketPresenter(new CreateSupportTicketModel(null, staticData, configProps), view);

            // StartSmtp is evaluated first as an argument, so the listener is accepting before the
            // send is raised.
            string mail = await SendTo(StartSmtp(out var mailTask), view, mailTask);

            // The ticket number is taken as the four digits after '#' in the success message
            // handed to the view; the same number must appear in the mail subject.
            string number = Regex.Match(view.Outcome.Task.Result, "#(\\d{4})").Groups[1].Value;
            Assert.Contains("Subject: [TICKET #" + number + "] Backup stops at {50%}", mail);
            Assert.Contains("It stops at 50%.", mail);
            // The body carries the program name with the install id on the following line.
            Assert.Contains("BelnoBex\r\nQ7Z", mail);
            Assert.Contains("Sender email: ann@example.com", mail);
        }

        [Fact]
        public async Task FeedbackIsMailed()
        {
            var view = new FakeView() { Details = "Nice program." };
            new SendFeedbackPresenter(new SendFeedbackModel(staticData.Texts.MainFormText, null, staticData, configProps), view);

            string mail = await SendTo(StartSmtp(out var mailTask), view, mailTask);

            string number = Regex.Match(view.Outcome.Task.Result, "#(\\d{4})").Groups[1].Value;
            Assert.Contains("Subject: [FEEDBACK #" + number + "] BelnoBex", mail);
            // The feedback text is followed by a blank line and then the install id.
            Assert.Contains("Nice program.\r\n\r\nQ7Z", mail);
        }

        [Fact]
        public async Task WrongFieldsAreRefusedAndAFailedSendingGivesTheOnlineForm()
        {
            var ticketModel = new CreateSupportTicketModel(null, staticData, configProps);
            // Whitespace alone counts as no subject.
            var noSubject = new FakeView() { Subject = " ", Details = "d", Name = "n", Email = "a@example.com" };
            // An address without '@' is refused.
            var badEmail = new FakeView() { Subject = "s", Details = "d", Name = "n", Email = "a.example.com" };
            var noFeedback = new FakeView() { Details = "" };
            new CreateSupportTicketPresenter(ticketModel, noSubject);
            new CreateSupportTicketPresenter(ticketModel, badEmail);
            new SendFeedbackPresenter(new SendFeedbackModel("BelnoBex", null, staticData, configProps), noFeedback);
            // Each view completes its Outcome once, with the validation message after 'invalid'.
            foreach (var view in new[] { noSubject, badEmail, noFeedback })
            {
                view.RaiseSend();
                Assert.StartsWith("invalid", await view.Outcome.Task);
            }

            var unsent = new FakeView() { Subject = "s", Details = "d", Name = "n", Email = "a@example.com" };
            new CreateSupportTicketPresenter(ticketModel, unsent);
            // Port 0 lets the OS choose a free port; stopping the listener at once leaves nothing
            // listening there, so the send cannot connect.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            Environment.SetEnvironmentVariable("BELNOBEX_SMTP_SERVER", "127.0.0.1:" + ((IPEndPoint)closed.LocalEndpoint).Port);
            closed.Stop();
            unsent.RaiseSend();
            // A failed send offers the support contact URL as the online form link.
            Assert.Equal("failure " + staticData.ContactSupportUrl, await unsent.Outcome.Task);
        }

        [Fact]
        public async Task UpdateCheckAnswersForNewerAndOlderListings()
        {
            using (var folder = new TempWorkingFolder())
            using (var server = new StubServer(folder.Root))
            {
                var checker = new NewVersionChecker(server.Url + "/deploy", DateTime.Now, TimeSpan.FromHours(12), staticData.AppCode, staticData, configProps)
                {
                    LicenseRequestor = () => LicenseController.LicenseType.Trial,
                    BackupDirectorySizeMbsRequestorAsync = () => Task.FromResult(0L)
                };
                Directory.CreateDirectory(Path.Combine(folder.Root, "deploy", "0.1.0.0"));
                Directory.CreateDirectory(Path.Combine(folder.Root, "deploy", "99.0.0.0"));

                VersionCheckInfo newer = await checker.CheckForNewVersionAsync();
                Directory.Delete(Path.Combine(folder.Root, "deploy", "99.0.0.0"));
                VersionCheckInfo older = await checker.CheckForNewVersionAsync();

                Assert.True(newer.NewVersionAvailable);
                Assert.Equal("99.0.0.0", newer.NewVersionName);
                Assert.False(older.NewVersionAvailable);
            }
        }

        [Fact]
        public async Task UpdateDownloadsTheVersionBesideTheRunningOne()
        {
            using (var folder = new TempWorkingFolder())
            using (var server = new StubServer(folder.Root))
            {
                string served = Path.Combine(folder.Root, "deploy", "99.0.0.0");
                Directory.CreateDirectory(served);
                File.WriteAllText(Path.Combine(served, "BelnoBex.exe"), "exe");
                File.WriteAllText(Path.Combine(served, "Utils.dll"), "dll");
                string installations = Path.Combine(folder.Root, "installations");

                string installed = await Utils.Updater.Updater.Instance.Download(staticData.AppGuid, server.Url + "/deploy", "99.0.0.0", installations);

                Assert.Equal(Path.Combine(installations, "99.0.0.0"), installed);
                Assert.Equal("exe", File.ReadAllText(Path.Combine(installed, "BelnoBex.exe")));
                Assert.Equal("dll", File.ReadAllText(Path.Combine(installed, "Utils.dll")));
                // installations/Temporary/<app guid> must exist and be empty afterwards;
                // GetFileSystemEntries would throw if the folder were missing.
                Assert.Empty(Directory.GetFileSystemEntries(Path.Combine(installations, "Temporary", staticData.AppGuid)));
            }
        }

        /// <summary>
        /// The stand-in mail server's own certificate (CN=localhost), trusted by these tests alone.
        /// </summary>
        private static readonly X509Certificate2 Certificate = new X509Certificate2(
            Path.Combine(Path.GetDirectoryName(new Uri(typeof(HelpTests).Assembly.CodeBase).LocalPath), "smtp-test.pfx"), "");

        /// <summary>
        /// Points the program at the port, trusts only a certificate whose hash matches
        /// Certificate, raises Send, expects the view closed after success, then returns the
        /// captured mail.
        /// </summary>
        private static async Task<string> SendTo(int port, FakeView view, Task<string> mailTask)
        {
            Environment.SetEnvironmentVariable("BELNOBEX_SMTP_SERVER", "127.0.0.1:" + port);
            // The callback is process-wide, so it is cleared in finally even when an assertion
            // fails.
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => certificate.GetCertHashString() == Certificate.GetCertHashString();
            try
            {
                view.RaiseSend();
                Assert.StartsWith("closed after", await view.Outcome.Task);
                // The mail task ends once the client has sent QUIT.
                return await mailTask;
            }
            finally
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
        }

        /// <summary>
        /// Answers one SMTP session with "250" to everything, takes mail only after STARTTLS, as a
        /// server that guards its logins does, and gives the message's text.
        /// </summary>
        private static int StartSmtp(out Task<string> mailTask)
        {
            // Port 0 lets the OS pick a free port, which is returned to the caller.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // One session is served on a background task whose result is the collected DATA text.
            mailTask = Task.Run(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    Stream stream = client.GetStream();
                    var reader = new StreamReader(stream);
                    var writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                    var mail = new StringBuilder();
                    writer.WriteLine("220 test");
                    // The loop ends on QUIT or when the client closes the connection.
                    for (string line = reader.ReadLine(); line != null && !line.StartsWith("QUIT"); line = reader.ReadLine())
                    {
                        if (line.StartsWith("EHLO"))
                        {
                            // Multi-line EHLO reply: '250-' marks a continuation line, and the
                            // last line '250 STARTTLS' advertises TLS.
                            writer.WriteLine("250-test");
                            writer.WriteLine("250 STARTTLS");
                            continue;
                        }
                        if (line == "STARTTLS")
                        {
                            writer.WriteLine("220 go on");
                            // After '220' the session continues over TLS with the test
                            // certificate, and the reader and writer are rebuilt on the encrypted
                            // stream.
                            var tls = new SslStream(stream);
                            tls.AuthenticateAsServer(Certificate);
                            stream = tls;
                            reader = new StreamReader(stream);
                            writer = new StreamWriter(stream) { AutoFlush = true, NewLine = "\r\n" };
                            continue;
                        }
                        // Mail is refused with 530 until the stream has been switched to TLS.
                        if (line.StartsWith("MAIL") && !(stream is SslStream))
                        {
                            writer.WriteLine("530 Must issue a STARTTLS command first");
                            continue;
                        }
                        if (line == "DATA")
                        {
                            // Lines up to the lone '.' are collected with CRLF endings; the '250
                            // OK' below then acknowledges the message.
                            writer.WriteLine("354 go on");
                            while ((line = reader.ReadLine()) != ".") mail.Append(line + "\r\n");
                        }
                        writer.WriteLine("250 OK");
                    }
                    writer.WriteLine("221 bye");
                    listener.Stop();
                    return mail.ToString();
                }
            });
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Records the one final answer of a presenter. CloseView, ShowFailureSend or
        /// ShowValidationError each complete Outcome with their own prefix. A second such call
        /// would throw, since a TaskCompletionSource completes only once.
        /// </summary>
        private class FakeView : ICreateSupportTicketView, ISendFeedbackView
        {
            public string Subject, Details, Name, Email;
            private string sent;
            public readonly TaskCompletionSource<string> Outcome = new TaskCompletionSource<string>();

            public event Action Send;
            /// <summary>
            /// Calls the presenter's handler directly.
            /// </summary>
            public void RaiseSend() { Send(); }
            public string GetSubject() { return Subject; }
            public string GetDetails() { return Details; }
            public string GetName() { return Name; }
            public string GetEmail() { return Email; }
            public void SetHeaderIcon(Icon icon) { }
            public void SetFormHeaderText(string text) { }
            public void SetFeedbackLabelText(string text) { }
            public void ShowView() { }
            /// <summary>
            /// SuccessSend stores the message first, so the closed view reports it after 'closed
            /// after '.
            /// </summary>
            public void CloseView() { Outcome.SetResult("closed after " + sent); }
            public void SuccessSend(string message) { sent = message; }
            public void ShowFailureSend(string headerText, string textBeforeLink, string onlineLink, string textAfterLink, string formCaption) { Outcome.SetResult("failure " + onlineLink); }
            public void ShowValidationError(string headerText, string validationMessage, string validationCaption) { Outcome.SetResult("invalid " + validationMessage); }
            public void StartSendingState() { }
            public void StopSendingState() { }
            public void Dispose() { }
        }
    }
}
