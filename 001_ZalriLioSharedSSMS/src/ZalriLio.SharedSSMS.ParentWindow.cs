using System;
using System.Windows.Forms;
using EnvDTE;

namespace ZalriLio.SharedSSMS {
    /// <summary>
    /// NativeWindow wrapper around the main VS/SSMS instance
    /// </summary>
    public class ParentWindow : NativeWindow {
        /// <summary>
        /// Assigns the main window's handle to this NativeWindow so it can be passed as the owner
        /// of dialogs; the HWnd integer is widened to IntPtr.
        /// </summary>
        public ParentWindow(DTE dte) {
            // ReSharper disable once SuspiciousTypeConversion.Global
            AssignHandle(((EnvDTE._DTE)dte).MainWindow.HWnd);
        }
    }
}
