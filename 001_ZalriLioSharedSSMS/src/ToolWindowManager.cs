/*
 * Creates a tool window around a WinForms control by forwarding every argument to the
 * version-specific IToolWindowManager implementation, returning its window frame and its
 * hasSavedPosition flag unchanged.
 */
using System;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;
using ZalriLio.SharedSSMS.Interface;
using System.Windows.Forms;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS
{
    public class ToolWindowManager : VersionSpecificClass<IToolWindowManager>
    {        
        public static IVsWindowFrame Create(DTE2 application, Control control, string caption, Guid guid, bool isMdi, out bool hasSavedPosition)
        {
            return Implementation.Create(application, control, caption, guid, isMdi, out hasSavedPosition);
        }
    }
}
