/*
 * Event arguments for a processing stop, with an optional friendly message.
 */
using System;

namespace Container
{
    public class StopProcessingEventArgs : EventArgs
    {
        public StopProcessingEventArgs()
        {	
        }

        public string FriendlyMessage { get; set; }
    }
}
