using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SqlWorkbench.Shell;

namespace ZalriLio.SharedSSMS.Tests
{
	/// <summary>
	/// Starts the SSMS stand-in with servers connected in Object Explorer.
	/// </summary>
	internal static class StandInHost
	{
		public static Studio Start(params string[] servers)
		{
			var studio = new Studio();
			foreach (var server in servers)
			{
				studio.ObjectExplorer.ConnectToServer(Connection(server, null, null));
			}
			return studio;
		}

		/// <summary>
		/// SQL Server authentication for a user name, else Windows authentication.
		/// </summary>
		public static UIConnectionInfo Connection(string server, string userName, string database)
		{
			var connection = new UIConnectionInfo { ServerName = server, ServerType = ServerTypes.SqlServer, AuthenticationType = userName == null ? 0 : 1, UserName = userName ?? "", Password = "" };
			connection.AdvancedOptions["DATABASE"] = database;
			return connection;
		}
	}
}
