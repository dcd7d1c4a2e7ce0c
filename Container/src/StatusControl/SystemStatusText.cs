/*
 * A status message with its kind. Text is settable so a full stop can be appended, while the kind
 * is fixed at construction.
 */
using System;

namespace Container.StatusControl
{
    public class SystemStatusText
    {
        public SystemStatusText(string text, SystemStatusType type)
        {
            Text = text;
            Type = type;
        }

        public string Text { get; set; }

        public SystemStatusType Type { get; private set; }

        public enum SystemStatusType { OK, Error }
    }
}
