/*
 * Event arguments that carry no data, marking a processing start.
 */
using System;

namespace Container
{
    public class StartProcessingEventArgs : EventArgs
    {
        public StartProcessingEventArgs()
        {
        }
    }
}
