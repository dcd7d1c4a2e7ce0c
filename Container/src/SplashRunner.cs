/*
 * Shows a splash form on its own STA thread with its own message loop, and lets another thread
 * close it. Show starts that thread, which sets a shared event once the form is visible or its
 * creation has failed. Hide waits on that event, then moves the close onto the splash thread. Show
 * must run before Hide; otherwise Hide blocks until the event is set.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Utils;

namespace Container
{
    internal class SplashRunner
    {
        static Thread thread = null;
        static SplashForm sf = null;
        static ManualResetEvent shown = new ManualResetEvent(false);

        public static void Show()
        {
            Logger.Trace("SplashRunner.Show begin");

            thread = new Thread(() => 
            {
                try
                {
                    Logger.Trace("SplashRunner.Show thread begin");
                    
                        sf = new SplashForm();
                    
                    
                    sf.Show();
                    shown.Set();
                    // Blocks this thread in the form's message loop until the form closes, so the
                    // trace line below marks the close.
                    Application.Run(sf);

                    Logger.Trace("SplashRunner.Show thread end (splash closed)");
                }
                catch (Exception ex)
                {
                    Logger.Error("SplashRunner.Show thread exception: {0}", ex.ToString());
                    shown.Set();
                }
            }
            );
            // Background, so a splash that is never hidden does not keep the process alive;
            // Windows Forms requires STA.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();

            Logger.Trace("SplashRunner.Show end");
        }

        public static void Hide()
        {
            Logger.Trace("SplashRunner.Hide begin");

            // Waits until the thread has shown the form (or failed), so an early call still closes it.
            shown.WaitOne();
            if (sf != null)
            {
                if (sf.InvokeRequired)
                {
                    // Invoke is synchronous. The nested Hide runs on the splash thread, where the
                    // event is already set and InvokeRequired is false, so the form is closed
                    // before this call returns.
                    sf.Invoke(new Action(() => { Hide(); }));
                }
                else
                {
                    if (!sf.IsDisposed)
                    {
                        sf.Close();
                    }
                    else
                    {
                        Logger.Error("SplashRunner.Hide: sf is disposed");
                    }
                }
            }
            else
            {
                Logger.Error("SplashRunner.Hide: sf is null");
            }

            Logger.Trace("SplashRunner.Hide end");
        }
    }
}
