// Stand-in: part of the plain stand-in for SSMS's connection dialog (see README.md), not SSMS's own code.
using System;

namespace Microsoft.SqlServer.Management.UI.ConnectionDlg
{
	/// <summary>
	/// The kinds of server that SSMS connects to, by guid.
	/// </summary>
	public static class ServerTypes
	{
		public static readonly Guid SqlServer = new Guid("c5d74101-029e-4e6f-a30e-24a8952373d7");
	}
}
