/*
 * Event arguments carrying a settable user-facing error message.
 */
using System;

namespace Container
{
    public class ErrorEventArgs2 : EventArgs
    {
        public ErrorEventArgs2() { }

        public string FriendlyMessage { get; set; }
    }
}
