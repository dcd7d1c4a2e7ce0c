/*
 * Turns an exception into a user-facing message by asking two detectors in turn: the
 * caller-supplied one first, then a built-in system detector. If neither recognises the exception,
 * the same search repeats on its inner exception, and so on down the chain until a detector
 * matches or the chain ends. TryTranslate is the public entry point and only wraps the recursive
 * search with trace logging.
 */
using System;
using Container.Services.BackupEngine;


namespace Container
{
    public class BackupExceptionTranslator
    {
        #region Private Fields

        private BackupExceptionDetector systemExceptionDetector = new SystemBackupExceptionDetector();

        /// <summary>
        /// May stay null; TryGetKnownMessage then consults only the system detector.
        /// </summary>
        private BackupExceptionDetector customExceptionDetector = null;

        #endregion

        #region Public Methods

        public BackupExceptionTranslator(BackupExceptionDetector customBackupExceptionDetector)
        {
            this.customExceptionDetector = customBackupExceptionDetector;
        }

        public bool TryTranslate(Exception ex, out string message)
        {
            Utils.Logger.Trace("BackupExceptionTranslator.TryTranslate: begin");

            message = string.Empty;

            bool result = this.TryGetKnownMessage(ex, out message);

            Utils.Logger.Trace("BackupExceptionTranslator.TryTranslate: end");

            return result;
        }

        #endregion

        #region Private Methods

        private bool TryGetKnownMessage(Exception ex, out string knownMessage)
        {
            bool found = false;
            knownMessage = string.Empty;

            // The custom detector is asked first, so its message takes precedence over the system
            // detector's message for the same exception.
            if(this.customExceptionDetector != null && this.customExceptionDetector.TryGetFriendlyMessage(ex, out knownMessage))
            {
                found = true;
                Utils.Logger.Trace("BackupExceptionTranslator.TryGetKnownMessage found known CUSTOM exception; known message: {0}", knownMessage);
            }
            else if(this.systemExceptionDetector.TryGetFriendlyMessage(ex, out knownMessage))
            {
                found = true;
                Utils.Logger.Trace("BackupExceptionTranslator.TryGetKnownMessage found known SYSTEM exception; known message: {0}", knownMessage);
            }

            // Recursion goes one InnerException deeper per call. For example, a wrapper around a
            // wrapper around an IOException is offered to the detectors up to three times, and the
            // search returns false once InnerException is null.
            if (!found)
            {
                if (ex.InnerException != null)
                {
                    found = this.TryGetKnownMessage(ex.InnerException, out knownMessage);
                }
            }

            return found;
        }
        #endregion
    }
}
