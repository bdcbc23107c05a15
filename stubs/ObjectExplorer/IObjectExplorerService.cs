// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// The shell's Object Explorer: a tree of the connected servers. The shell finds its services by
	/// guid.
	/// </summary>
	[Guid("bb4ead8c-f521-46ec-8baf-2f459ba3288f")]
	public interface IObjectExplorerService
	{
		TreeView Tree { get; }

		/// <summary>
		/// Raised when a server connects or disconnects.
		/// </summary>
		event EventHandler ConnectionsChanged;

		void ConnectToServer(UIConnectionInfo connection);
	}
}
