using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Container
{
    /// <summary>
    /// A small borderless window shown while the program starts.
    /// </summary>
    public class SplashForm : Form
    {
        /// <summary>
        /// Set once the splash has drawn its text. Under Mono, libgdiplus crashes when two threads use
        /// fonts at the same time, so the program's start waits for it before it builds its views.
        /// </summary>
        public static readonly ManualResetEvent Drawn = new ManualResetEvent(false);

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(240, 60);
            Label label = new Label { Text = "Loading...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            label.Paint += (sender, e) => Drawn.Set();
            Controls.Add(label);
        }
    }
}
