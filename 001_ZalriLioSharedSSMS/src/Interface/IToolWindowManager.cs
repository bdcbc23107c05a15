/*
 * Declares creating an SSMS tool window frame that hosts a WinForms control, reporting any saved
 * position.
 */
using System;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalriLio.SharedSSMS.Interface
{
	public interface IToolWindowManager
	{
		IVsWindowFrame Create(DTE2 application, Control control, string caption, Guid guid, bool isMdi,
		                      out bool hasSavedPosition);
	}
}
