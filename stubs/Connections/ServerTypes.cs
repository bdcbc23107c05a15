// Stand-in: part of the plain stand-in for SSMS's connection dialog (see README.md), not SSMS's own code.
using System;

namespace Microsoft.SqlServer.Management.UI.ConnectionDlg
{
	/// <summary>
	/// The kinds of server that SSMS connects to, by guid.
	/// </summary>
	public static class ServerTypes
	{
		public static readonly Guid SqlServer = new Guid("8c91a03d-f9b4-46c0-a305-b5dcc79ff907");
	}
}
