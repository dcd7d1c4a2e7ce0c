/*
 * Event arguments with a writable Exit flag that a handler can set.
 */
using System;

namespace Container
{
    public class BeforeStartedEventArgs : EventArgs
    {
        public BeforeStartedEventArgs() { }

        public bool Exit { get; set; }
    }
}
