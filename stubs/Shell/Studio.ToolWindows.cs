// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using Microsoft.VisualStudio.Shell.Interop;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's UI service, which makes the tool windows.
	/// </summary>
	public partial class Studio
	{
		private void AddUIShell()
		{
			AddService(typeof(SVsUIShell), InteropProxy.Wrap<IVsUIShell>(new StudioUIShell(m_MainWindow.Form)));
		}
	}
}
