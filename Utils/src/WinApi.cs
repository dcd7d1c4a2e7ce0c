/*
 * Wraps four user32 functions behind public methods that first check for Windows NT. On other
 * platforms the native calls are never made, so the wrappers return 0 or do nothing. The message
 * name can be built from a format string, and a window can be restored and brought to the front.
 */
using System;
using System.Runtime.InteropServices;

namespace Utils
{
    /// <summary>
    /// user32 calls on Windows; where user32 is missing (Mono on Linux) they do nothing, so no
    /// message is registered, posted or received.
    /// </summary>
    public static class WinApi
    {
        /// <summary>
        /// The Unicode charset binds the wide-character export. The private name leaves
        /// RegisterWindowMessage free for the public wrapper.
        /// </summary>
        [DllImport("user32", EntryPoint = "RegisterWindowMessage", CharSet = CharSet.Unicode)]
        private static extern int RegisterWindowMessageNative(string message);

        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32")]
        private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        private const int SW_SHOWNORMAL = 1;

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        public static int RegisterWindowMessage(string format, params object[] args)
        {
            // The name is formatted from the arguments before it is registered. Off Windows the
            // result is 0 and nothing is registered.
            return IsWindows ? RegisterWindowMessageNative(string.Format(format, args)) : 0;
        }

        public static void PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            if (IsWindows)
            {
                PostMessageNative(hWnd, msg, wParam, lParam);
            }
        }

        public static void ShowToFront(IntPtr hWnd)
        {
            if (IsWindows)
            {
                // Restoring the window before asking for the foreground makes a minimized window
                // end up visible in front.
                ShowWindow(hWnd, SW_SHOWNORMAL);
                SetForegroundWindow(hWnd);
            }
        }
    }
}
