// Stand-in: part of the plain stand-in for SSMS's connection dialog (see README.md), not SSMS's own code.
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.ConnectionDlg
{
	/// <summary>
	/// SSMS's "Connect to Server" dialog: server, authentication (Windows 0, SQL Server 1), user,
	/// password and database; Connect closes it with OK.
	/// </summary>
	public class ConnectionDialog : Form
	{
		private readonly TextBox m_Server = new TextBox { Name = "server" };
		private readonly ComboBox m_Authentication = new ComboBox { Name = "authentication", DropDownStyle = ComboBoxStyle.DropDownList };
		private readonly TextBox m_UserName = new TextBox { Name = "userName" };
		private readonly TextBox m_Password = new TextBox { Name = "password", UseSystemPasswordChar = true };
		private readonly TextBox m_Database = new TextBox { Name = "database" };

		public ConnectionDialog(string serverName, string databaseName)
		{
			Text = "Connect to Server";
			ClientSize = new Size(370, 200);
			m_Authentication.Items.AddRange(new object[] { "Windows Authentication", "SQL Server Authentication" });
			m_Authentication.SelectedIndex = 0;
			m_Server.Text = serverName;
			m_Database.Text = databaseName;
			var labels = new[] { "Server name:", "Authentication:", "User name:", "Password:", "Database:" };
			var fields = new Control[] { m_Server, m_Authentication, m_UserName, m_Password, m_Database };
			for (int i = 0; i < fields.Length; i++)
			{
				Controls.Add(new Label { Text = labels[i], Location = new Point(12, 15 + 30 * i), AutoSize = true });
				fields[i].SetBounds(130, 12 + 30 * i, 225, 23);
				Controls.Add(fields[i]);
			}
			var connect = new Button { Text = "Connect", DialogResult = DialogResult.OK, Location = new Point(199, 165) };
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(280, 165) };
			Controls.Add(connect);
			Controls.Add(cancel);
			AcceptButton = connect;
			CancelButton = cancel;
		}

		/// <summary>
		/// The connection that the fields describe.
		/// </summary>
		public UIConnectionInfo Connection
		{
			get
			{
				var connection = new UIConnectionInfo
				{
					ServerName = m_Server.Text,
					ServerType = ServerTypes.SqlServer,
					AuthenticationType = m_Authentication.SelectedIndex,
					UserName = m_UserName.Text,
					Password = m_Password.Text
				};
				connection.AdvancedOptions["DATABASE"] = m_Database.Text;
				return connection;
			}
		}
	}
}
