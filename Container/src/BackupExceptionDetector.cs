/*
 * Defines an exception that carries a user-facing message, and an abstract detector that maps
 * exceptions to such messages.
 */
using System;

namespace Container
{
    public class BackupErrorException : Exception
    {
        public BackupErrorException(string friendlyMessage) : base(friendlyMessage) { }
    }

    public abstract class BackupExceptionDetector
    {
        public abstract bool TryGetFriendlyMessage(Exception ex, out string friendlyMessage);
    }
}
