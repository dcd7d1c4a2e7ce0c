/*
 * Plain mutable holder pairing a main window size with a settings ratio.
 */
using System.Drawing;

namespace Container
{
    public class SizeProperties
    {
        public Size MainFormSize;

        public double SettingsRatio;
    }
}
