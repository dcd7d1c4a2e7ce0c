using System;
using System.Diagnostics;

namespace Utils
{
    public static class WebLinksOpener
    {
        /// <summary>
        /// Opens the link in the system's browser (xdg-open where the shell cannot open it).
        /// </summary>
        public static void OpenLink(string link)
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Unix)
                {
                    Process.Start(new ProcessStartInfo("xdg-open", link) { UseShellExecute = false });
                }
                else
                {
                    Process.Start(link);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("WebLinksOpener.OpenLink: {0}: {1}", link, ex.Message);
            }
        }
    }
}
