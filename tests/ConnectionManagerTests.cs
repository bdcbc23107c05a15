/*
 * Drives ConnectionManager's connection dialog and checks ConnectionProperties, in a shell from
 * StandInHost.Start where server "srv1" is already in Object Explorer. Tests answer the modal
 * dialog from a ConnectionDialogOpened handler built by Answer, and ConnectionDialogClosed stores
 * the dialog result in m_Closed. Both events are static, so each handler is added for one test and
 * removed again: the closed handler in the constructor and Dispose, the opened handler around each
 * dialog call. Dispose also disposes the main form. The remaining tests cover the connection
 * string, IsValid and equality of ConnectionProperties without any dialog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ConnectionManagerTests : IDisposable
	{
		private readonly Studio m_Studio = StandInHost.Start("srv1");
		/// <summary>
		/// Nullable so a dialog that never closes leaves null instead of a default result.
		/// </summary>
		private DialogResult? m_Closed;

		public ConnectionManagerTests()
		{
			// xUnit makes one instance per test and disposes it afterwards, so the static event
			// holds this handler only for the running test.
			ConnectionManager.ConnectionDialogClosed += OnDialogClosed;
		}

		public void Dispose()
		{
			ConnectionManager.ConnectionDialogClosed -= OnDialogClosed;
			m_Studio.MainWindow.Form.Dispose();
		}

		private void OnDialogClosed(object sender, SsmsConnectionDialogClosedEventArgs e)
		{
			m_Closed = e.DialogResult;
		}

		/// <summary>
		/// Fills the dialog when it opens, as a user would, and presses OK or Cancel.
		/// </summary>
		private static EventHandler<SsmsConnectionDialogOpenedEventArgs> Answer(bool ok, string server, string userName)
		{
			// Runs while the dialog is being shown; controls are found by name, and a null server
			// leaves whatever server the dialog was opened with.
			return (sender, e) =>
			{
				var dialog = (Form) e.Control;
				if (server != null)
					dialog.Controls["server"].Text = server;
				((ComboBox) dialog.Controls["authentication"]).SelectedIndex = 1;
				dialog.Controls["userName"].Text = userName;
				dialog.Controls["password"].Text = "secret";
				// BeginInvoke posts the click to the dialog's message loop, so this handler
				// returns before OK or Cancel closes the dialog.
				dialog.BeginInvoke(new Action((ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick));
			};
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ShowConnectionDialog_GivesTheConnectionChosen_OrFalseOnCancel(bool ok)
		{
			// Server is left null so the "srv2" and "Sales" passed to ShowConnectionDialog must
			// come through unchanged.
			var answer = Answer(ok, null, "sa");
			ConnectionManager.ConnectionDialogOpened += answer;
			IConnectionProperties connection;
			var chosen = ConnectionManager.ShowConnectionDialog(new ParentWindow(m_Studio.Dte), out connection, "srv2", "Sales");
			// Removed at once because the event is static and would otherwise answer dialogs in
			// later tests.
			ConnectionManager.ConnectionDialogOpened -= answer;

			Assert.Equal(ok, chosen);
			Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, m_Closed);
			// On OK the text is ToString's "Server … Database … IntegratedSecurity …" plus user
			// name and password; on Cancel the out connection is null.
			Assert.Equal(ok ? "Server: srv2 Database: Sales IntegratedSecurity: False sa secret" : null,
				connection == null ? null : connection + " " + connection.UserName + " " + connection.Password);
		}

		[Fact]
		public void ShowConnectionDialog_ConnectsObjectExplorerToTheServerChosen()
		{
			var answer = Answer(true, "srv2", "sa");
			ConnectionManager.ConnectionDialogOpened += answer;
			ConnectionManager.ShowConnectionDialog(m_Studio.Dte);
			ConnectionManager.ConnectionDialogOpened -= answer;

			// Trim is needed because srv1 was connected without a user name, which would leave a
			// trailing space.
			Assert.Equal(new[] { "srv1", "srv2 sa" }, ObjectExplorer.ObjectExplorer.ServerNodes.Select(s => (s.Name + " " + s.ConnectionProperties.UserName).Trim()));
		}

		[Fact]
		public void FocusedObjectConnectionProperties_IsTheActiveQueryWindowsElseTheSelectedNodesConnection()
		{
			// With no query window and no node selected, the shared InvalidConnection instance
			// itself is returned.
			Assert.Same(ConnectionProperties.InvalidConnection, ConnectionManager.FocusedObjectConnectionProperties(m_Studio.Dte));
			ObjectExplorer.ObjectExplorer.Select(new DatabaseName("srv1", "Sales"), "Data Source=srv1;Integrated Security=true");
			Assert.Equal("Server: srv1 Database: Sales IntegratedSecurity: True", ConnectionManager.FocusedObjectConnectionProperties(m_Studio.Dte).ToString());
			// Once a blank script for srv2 is open, its connection wins over the selected srv1
			// node.
			m_Studio.ScriptFactory.CreateNewBlankScript(StandInHost.Connection("srv2", "sa", "Reports"));
			Assert.Equal("Server: srv2 Database: Reports IntegratedSecurity: False", ConnectionManager.FocusedObjectConnectionProperties(m_Studio.Dte).ToString());
		}

		[Fact]
		public void ConnectionString_AndSqlConnection_CarryThePartsGiven()
		{
			var integrated = new ConnectionProperties { ServerName = "srv1", DatabaseName = "Sales", IntegratedSecurity = true };
			// With integrated security the string carries no user or password keywords.
			Assert.Equal("Data Source=srv1;Initial Catalog=Sales;Integrated Security=True", integrated.ConnectionString());

			var connection = new ConnectionProperties { ServerName = "srv1", DatabaseName = "Sales", UserName = "sa", Password = "secret", ApplicationName = "Add-in" };

			// Parsing with SqlConnectionStringBuilder checks each part without depending on
			// keyword order or spelling.
			var builder = new SqlConnectionStringBuilder(connection.ConnectionString());
			using (var sqlConnection = connection.SqlConnection())
			{
				Assert.Equal(new object[] { "srv1", "Sales", false, "sa", "secret", "Add-in" },
					new object[] { builder.DataSource, builder.InitialCatalog, builder.IntegratedSecurity, builder.UserID, builder.Password, builder.ApplicationName });
				Assert.Equal(connection.ConnectionString(), sqlConnection.ConnectionString);
				// SqlConnection() builds the connection from the same string and leaves it
				// unopened.
				Assert.Equal(ConnectionState.Closed, sqlConnection.State);
			}
		}

		[Theory]
		[InlineData("srv1", "Sales", true)]
		[InlineData("", "", true)]
		[InlineData("srv1", null, false)]
		[InlineData(null, "Sales", false)]
		public void IsValid_NeedsAServerAndADatabase(string server, string database, bool valid)
		{
			Assert.Equal(valid, new ConnectionProperties { ServerName = server, DatabaseName = database }.IsValid());
		}

		[Fact]
		public void Equality_ComparesServerDatabaseAndLogin_OfTheSameType()
		{
			var connection = new ConnectionProperties { ServerName = "srv1", DatabaseName = "Sales", UserName = "sa", Password = "secret", ApplicationName = "one" };
			// ApplicationName and ServerType differ here yet equality and hash code still match,
			// so neither takes part in comparison.
			var otherApplication = new ConnectionProperties(connection) { ApplicationName = "two", ServerType = Guid.NewGuid() };

			Assert.True(connection.Equals((object) otherApplication));
			Assert.Equal(connection.GetHashCode(), otherApplication.GetHashCode());
			Assert.False(connection.Equals((object) new ConnectionProperties(connection) { Password = "other" }));
			Assert.False(connection.Equals((object) new ConnectionProperties(connection) { IntegratedSecurity = true }));
			// Equals(object) rejects a different runtime type, while the IConnectionProperties
			// overload below accepts it.
			Assert.False(connection.Equals((object) new DerivedConnectionProperties(connection)));
			Assert.True(connection.Equals((IConnectionProperties) new DerivedConnectionProperties(connection)));
			Assert.False(connection.Equals((object) null));
		}

		/// <summary>
		/// Exists only to give a copy a different runtime type for the equality test.
		/// </summary>
		private class DerivedConnectionProperties : ConnectionProperties
		{
			public DerivedConnectionProperties(IConnectionProperties source)
				: base(source)
			{
			}
		}
	}
}
