// Stand-in: part of the plain stand-in for SSMS's query editors (see README.md), not SSMS's own code.
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SqlWorkbench.Shell;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
	/// <summary>
	/// SSMS's query windows.
	/// </summary>
	[Guid("973966e9-d563-4985-8a8f-bac89249ea27")]
	public class ScriptFactory
	{
		private readonly Studio m_Studio;

		public ScriptFactory(Studio studio)
		{
			m_Studio = studio;
		}

		/// <summary>
		/// The connection of the active query window, set as a query window becomes active; null
		/// while none is.
		/// </summary>
		public UIConnectionInfo CurrentlyActiveWndConnectionInfo { get; internal set; }

		/// <summary>
		/// Opens a new, empty query window connected to connection; the shell names it and makes
		/// it active.
		/// </summary>
		public void CreateNewBlankScript(UIConnectionInfo connection)
		{
			m_Studio.Open(new StudioDocument(connection));
		}
	}
}
