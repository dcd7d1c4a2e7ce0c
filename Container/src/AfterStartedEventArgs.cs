/*
 * Event arguments with no data; raising the event is the whole signal.
 */
using System;

namespace Container
{
    public class AfterStartedEventArgs : EventArgs
    {
        public AfterStartedEventArgs() { }
    }
}
