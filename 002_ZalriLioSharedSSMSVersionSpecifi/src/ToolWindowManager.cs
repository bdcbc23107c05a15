using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    public sealed class ToolWindowManager : IToolWindowManager
    {
        /// <summary>
        /// The shell's IVsUIShell makes the frame, which hosts the control; the guid is the slot
        /// under which the shell keeps the frame's position.
        /// </summary>
        public IVsWindowFrame Create(DTE2 application, Control control, string caption, Guid guid, bool isMdi, out bool hasSavedPosition)
        {
            var uiShell = ServiceProvider.GetService<IVsUIShell>(application, typeof(SVsUIShell));
            var flags = isMdi ? (uint) __VSCREATETOOLWIN2.CTW_fDocumentLikeTool : 0;
            var noGuid = Guid.Empty;
            var defaultPosition = new int[1];
            IVsWindowFrame frame;
            Marshal.ThrowExceptionForHR(uiShell.CreateToolWindow(flags, 0, control, ref noGuid, ref guid, ref noGuid, null, caption, defaultPosition, out frame));
            hasSavedPosition = defaultPosition[0] == 0;
            return frame;
        }
    }
}
