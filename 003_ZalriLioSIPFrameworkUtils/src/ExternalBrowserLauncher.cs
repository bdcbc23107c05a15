using System;
using System.Diagnostics;

namespace ZalriLio.SIPFramework.Utils
{
    /// <summary>
    ///   Allows you to launch an external browser.
    /// </summary>
    public static class ExternalBrowserLauncher
    {
        /// <summary>
        ///   Attempts to launch an external browser.
        /// </summary>
        /// <param name="url">The URL to request.</param>
        /// <returns><c>true</c> if the launch succeeded, <c>false</c> otherwise.</returns>
        public static bool TryLaunch(string url)
        {
            // Any failure to start the process, such as no handler for the address, is reported as
            // false rather than thrown.
            try
            {
                // The address is handed to the shell, which opens it with the default handler for
                // its scheme.
                Process.Start(url);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
