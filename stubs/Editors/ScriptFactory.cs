// Stand-in: part of the plain stand-in for SSMS's query editors (see README.md), not SSMS's own code.
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SqlWorkbench.Shell;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.Editors
{
	/// <summary>
	/// SSMS's query windows.
	/// </summary>
	[Guid("b94a7f4a-cc3a-47a1-9ee0-501c8f73c104")]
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
