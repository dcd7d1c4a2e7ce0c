/*
 * Builds plain-text emails addressed to one fixed app mailbox and sends them over authenticated
 * SMTP. CreateSupportTicket and SendFeedback append context lines to the body and pass a subject
 * template holding "{0}" to SendEmail. SendEmail draws a random id, formats the subject with it,
 * adds a sender line and returns the id once the send completes. The SMTP host and port are
 * instance fields that SendEmail can overwrite from an environment variable, so the override
 * sticks for later calls on the same instance.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using System.Net.Mail;

namespace Container
{
    class MessageSender
    {
        string appEmail = "app@obladex.example";
        string fromEmail = "no-reply@obladex.example";
        string smtpFromUsername = "no-reply@obladex.example";
        string smtpFromPassword = "<SMTP_PASSWORD>";
        string noreplyName = "App";
        string smtpServerAddress = "mail.obladex.example";
        int smtpServerPort = 25;

        /// <summary>
        /// Example: details "Hi", app "A" and install "7" give "Hi", a blank line, "A" and "7".
        /// SendEmail then adds a blank line and "Sender email: &lt;customerEmail&gt;". With id
        /// 4821, the question "Why {x}?" becomes the subject "[TICKET #4821] Why {x}?".
        /// </summary>
        public async Task<int> CreateSupportTicket(string question, string details, string customerEmail, string customerName, string appName, string installId)
        {
            details += Environment.NewLine + Environment.NewLine;
            details += appName + Environment.NewLine;
            details += installId + Environment.NewLine;
            // The subject keeps "{0}" so SendEmail can put the generated message id into it; the
            // customer's own braces are doubled so they stay text.
            return await SendEmail("[TICKET #{0}] " + question.Replace("{", "{{").Replace("}", "}}"), details, customerEmail, customerName);
        }

        /// <summary>
        /// Passes the no-reply address as the customer email, so the body's sender line names that
        /// address.
        /// </summary>
        public async Task<int> SendFeedback(string appName, string feedback, string installId)
        {
            feedback += Environment.NewLine + Environment.NewLine;
            feedback += installId + Environment.NewLine;
            return await SendEmail("[FEEDBACK #{0}] " + appName, feedback, fromEmail, noreplyName);
        }

        async Task<int> SendEmail(string question, string details, string customerEmail, string customerName)
        {
            // Drawn first so that the same number goes into the subject and back to the caller.
            int messageId = GetMessageId();

            using (MailMessage mailMsg = new MailMessage())
            {
                mailMsg.To.Add(appEmail);
                
                MailAddress mailAddress = new MailAddress(fromEmail);
                mailMsg.From = mailAddress;

                // The question is used as a format string for the message id.
                mailMsg.Subject = string.Format(question, messageId);

                mailMsg.Body = details + Environment.NewLine + Environment.NewLine;
                mailMsg.Body += string.Format("Sender email: {0}", customerEmail);

                // BELNOBEX_SMTP_SERVER ("host:port") points the sending at another server.
                string smtpServer = Environment.GetEnvironmentVariable("BELNOBEX_SMTP_SERVER");
                if (smtpServer != null)
                {
                    // Only the first two colon-separated parts are read. A value without a colon
                    // throws IndexOutOfRangeException, and a non-numeric port throws
                    // FormatException, both before any connection is made.
                    smtpServerAddress = smtpServer.Split(':')[0];
                    smtpServerPort = int.Parse(smtpServer.Split(':')[1]);
                }

                using (var smtpClient = new SmtpClient(smtpServerAddress, smtpServerPort))
                {
                    NetworkCredential credentials = new NetworkCredential(smtpFromUsername, smtpFromPassword);

                    smtpClient.Credentials = credentials;
                    // STARTTLS before the login, so the credentials never cross the network in clear.
                    smtpClient.EnableSsl = true;
                    await smtpClient.SendMailAsync(mailMsg);
                }
            }

            // Reached only after SendMailAsync finishes; a failed send throws instead of returning
            // an id.
            return messageId;
        }

        int GetMessageId()
        {
            // Next's upper bound is exclusive, so ids run from 1000 to 9999 and always have four
            // digits; they are random, not unique.
            return new Random().Next(1000, 10000);
        }
    }
}
