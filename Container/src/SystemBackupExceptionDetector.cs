/*
 * Maps WebException and its subclasses to a fixed connection message and returns true; any other
 * exception gives an empty message and false, the same mapping as in Texts.
 */
using System;
using System.Net;

namespace Container
{
    class SystemBackupExceptionDetector : BackupExceptionDetector
    {
        public override bool TryGetFriendlyMessage(Exception ex, out string message)
        {
            bool result = true;

            message = string.Empty;
            
            if (ex is WebException)
            {
                message = "Unable to connect to Internet. Please check your connection.";
            }
            else
            {
                result = false;
            }

            return result;
        }
    }
}
