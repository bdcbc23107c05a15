/*
 * Tests the static ObjectExplorer helpers in a shell started with server "srv1". Select turns an
 * IName and a connection string into a selected tree node, checked through the selected node's
 * full path; ObjectExplorerSelection describes the selected node through the interfaces it
 * implements, flattened to a string by Describe. Names and Selections supply theory rows through
 * MemberData. Other tests count OnSelectionChanged and OnConnectionsChanged events across
 * HookUpEvents and UnHookEvents calls, and read ServerNodes with the databases of each server.
 * Tree exposes OeTreeControl as a TreeView so tests can read or set its SelectedNode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ObjectExplorerTests : IDisposable
	{
		private const string c_Srv1 = "Data Source=srv1;Integrated Security=true";
		private static readonly DatabaseName s_Sales = new DatabaseName("srv1", "Sales");
		private static readonly ObjectName s_Orders = new ObjectName(s_Sales, "dbo", "Orders", 0, SysObjectType.UserTable);
		private static readonly ObjectName s_OrdersOf = new ObjectName(s_Sales, "dbo", "OrdersOf", 0, SysObjectType.TableValuedFunction);
		private readonly Studio m_Studio = StandInHost.Start("srv1");

		public void Dispose()
		{
			m_Studio.MainWindow.Form.Dispose();
		}

		private TreeView Tree
		{
			get { return (TreeView) ObjectExplorer.ObjectExplorer.OeTreeControl; }
		}

		/// <summary>
		/// Each row pairs a name with the tree path Select must reach: routines under
		/// Programmability, schemas under Security\Schemas, master under System Databases, a
		/// trigger with a null schema without a prefix, and a column with its type text.
		/// </summary>
		public static IEnumerable<object[]> Names()
		{
			yield return new object[] { s_Orders, @"srv1\Databases\Sales\Tables\dbo.Orders" };
			yield return new object[] { new ObjectName(s_Sales, "dbo", "OrderTotals", 0, SysObjectType.View), @"srv1\Databases\Sales\Views\dbo.OrderTotals" };
			yield return new object[] { new ObjectName(s_Sales, "dbo", "AddOrder", 0, SysObjectType.StoredProcedure), @"srv1\Databases\Sales\Programmability\Stored Procedures\dbo.AddOrder" };
			yield return new object[] { s_OrdersOf, @"srv1\Databases\Sales\Programmability\Functions\Table-valued Functions\dbo.OrdersOf" };
			yield return new object[] { new ObjectName(s_Sales, null, "AuditChanges", 0, SysObjectType.Trigger), @"srv1\Databases\Sales\Programmability\Database Triggers\AuditChanges" };
			yield return new object[] { new SubObjectName(s_Sales, "Id", SysSubObjectType.Column, s_Orders), @"srv1\Databases\Sales\Tables\dbo.Orders\Columns\Id (PK, int, not null)" };
			yield return new object[] { new SchemaName(s_Sales, "dbo"), @"srv1\Databases\Sales\Security\Schemas\dbo" };
			yield return new object[] { s_Sales, @"srv1\Databases\Sales" };
			yield return new object[] { new DatabaseName("srv1", "master"), @"srv1\Databases\System Databases\master" };
			yield return new object[] { new LinkedServerName("LINK1", s_Sales), @"srv1\Server Objects\Linked Servers\LINK1\Catalogs\Sales" };
		}

		[Theory]
		[MemberData(nameof(Names))]
		public void Select_FocusesTheNamedNode(IName name, string path)
		{
			ObjectExplorer.ObjectExplorer.Select(name, c_Srv1);

			// TreeView.FullPath joins node texts with its default backslash separator.
			Assert.Equal(path, Tree.SelectedNode.FullPath);
		}

		[Fact]
		public void Select_LeavesTheSelectionAlone_WhenTheNameOrItsServerIsNotThere()
		{
			// Nothing is selected before any Select call.
			Assert.Null(ObjectExplorer.ObjectExplorer.ObjectExplorerSelection);
			ObjectExplorer.ObjectExplorer.Select(s_Sales, c_Srv1);

			// A missing table, a missing database, the right server under a SQL login rather than
			// integrated security, and another server each leave Sales selected, so the login is
			// part of the match.
			ObjectExplorer.ObjectExplorer.Select(new ObjectName(s_Sales, "dbo", "Missing", 0, SysObjectType.UserTable), c_Srv1);
			ObjectExplorer.ObjectExplorer.Select(new DatabaseName("srv1", "Missing"), c_Srv1);
			ObjectExplorer.ObjectExplorer.Select(s_Orders, "Data Source=srv1;User ID=sa;Password=pw");
			ObjectExplorer.ObjectExplorer.Select(s_Orders, "Data Source=srv2;Integrated Security=true");

			Assert.Equal(@"srv1\Databases\Sales", Tree.SelectedNode.FullPath);
		}

		[Fact]
		public void Select_GoesToAConnectedServerOfALinkedServersName_WithAnyLogin()
		{
			// LINK1 is connected with a SQL login while the connection string given to Select uses
			// integrated security.
			m_Studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("LINK1", "sa", null));

			ObjectExplorer.ObjectExplorer.Select(new LinkedServerName("LINK1", s_Sales), c_Srv1);

			// The linked server's catalog resolves to the Sales database of the connected LINK1
			// server, not to the linked-server folder under srv1.
			Assert.Equal(@"LINK1\Databases\Sales", Tree.SelectedNode.FullPath);
		}

		/// <summary>
		/// Each row gives a name, how many parents to climb after selecting it, and the expected
		/// Describe text; s_Sales with 2 climbs Sales, then Databases, to the srv1 server node,
		/// whose database part is empty.
		/// </summary>
		public static IEnumerable<object[]> Selections()
		{
			yield return new object[] { s_Sales, 2, "Server srv1, srv1/, in Unknown" };
			yield return new object[] { s_Sales, 1, "Folder Databases, srv1/, in Unknown, folder Databases" };
			yield return new object[] { new DatabaseName("srv1", "master"), 0, "Database master, srv1/master, in SystemDatabases, system, database master" };
			yield return new object[] { s_Orders, 1, "Folder Tables, srv1/Sales, in Unknown, folder Tables" };
			yield return new object[] { s_Orders, 0, "Table Orders, srv1/Sales, in Tables, object dbo.Orders Table" };
			yield return new object[] { new ObjectName(s_Sales, "dbo", "OrderCount", 0, SysObjectType.ScalarFunction), 0,
				"UserDefinedFunction OrderCount, srv1/Sales, in Unknown, object dbo.OrderCount Function_UserDefinedFunction_Scalar" };
			yield return new object[] { new SchemaName(s_Sales, "dbo"), 0, "Schema dbo, srv1/Sales, in Schemas, object .dbo Schema" };
			yield return new object[] { new SubObjectName(s_Sales, "Id", SysSubObjectType.Column, s_Orders), 0,
				"Column Id, srv1/Sales, in Columns, object dbo.Orders Table, column Id" };
			yield return new object[] { new SubObjectName(s_Sales, "@Customer", SysSubObjectType.Parameter, s_OrdersOf), 0,
				"Param @Customer, srv1/Sales, in Unknown, object dbo.OrdersOf Function_UserDefinedFunction_Table, parameter @Customer" };
		}

		[Theory]
		[MemberData(nameof(Selections))]
		public void ObjectExplorerSelection_TellsTheSelectedNode(IName name, int levelsUp, string expected)
		{
			ObjectExplorer.ObjectExplorer.Select(name, c_Srv1);
			for (int i = 0; i < levelsUp; i++)
			{
				Tree.SelectedNode = Tree.SelectedNode.Parent;
			}

			Assert.Equal(expected, Describe(ObjectExplorer.ObjectExplorer.ObjectExplorerSelection));
		}

		[Fact]
		public void Events_FireOncePerHook_UntilEveryHookIsUndone()
		{
			var selections = new List<string>();
			var connections = new List<string>();
			EventHandler<ObjectExplorerSelectionChangedEvent> onSelection = (s, e) => selections.Add(e.Node.Name);
			EventHandler<ObjectExplorerConnectionsChangedEvent> onConnections = (s, e) => connections.Add(String.Join(",", e.Connections.Select(c => c.ServerName)));
			ObjectExplorer.ObjectExplorer.OnSelectionChanged += onSelection;
			ObjectExplorer.ObjectExplorer.OnConnectionsChanged += onConnections;
			ObjectExplorer.ObjectExplorer.HookUpEvents();
			ObjectExplorer.ObjectExplorer.HookUpEvents(m_Studio.Dte);

			Tree.SelectedNode = Tree.Nodes[0];
			m_Studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv2", "sa", null));
			ObjectExplorer.ObjectExplorer.UnHookEvents();
			Tree.SelectedNode = Tree.Nodes[1];
			m_Studio.ObjectExplorer.Disconnect((ExplorerHierarchyNode) Tree.Nodes[0]);
			ObjectExplorer.ObjectExplorer.UnHookEvents();
			m_Studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv3", null, null));
			Tree.SelectedNode = Tree.Nodes[1];
			ObjectExplorer.ObjectExplorer.OnSelectionChanged -= onSelection;
			ObjectExplorer.ObjectExplorer.OnConnectionsChanged -= onConnections;

			// While two hooks are active each early event is recorded twice, and after the second
			// UnHookEvents nothing is recorded for srv3.
			Assert.Equal(new[] { "srv1", "srv1", "srv2", "srv2" }, selections);
			Assert.Equal(new[] { "srv1,srv2", "srv1,srv2", "srv2", "srv2" }, connections);
		}

		[Fact]
		public void HookUpEvents_WithoutADte_InABareShell()
		{
			// A new Studio with no servers, separate from m_Studio.
			var studio = new Studio();
			var connections = 0;
			EventHandler<ObjectExplorerConnectionsChangedEvent> onConnections = (s, e) => connections++;
			ObjectExplorer.ObjectExplorer.OnConnectionsChanged += onConnections;
			ObjectExplorer.ObjectExplorer.HookUpEvents();

			// ServerNodes is null, not empty, while no server is connected.
			Assert.Null(ObjectExplorer.ObjectExplorer.ServerNodes);
			studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv2", null, null));
			Assert.Equal(new[] { "srv2" }, ObjectExplorer.ObjectExplorer.ServerNodes.Select(s => s.Name));
			ObjectExplorer.ObjectExplorer.UnHookEvents();
			studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv3", null, null));
			ObjectExplorer.ObjectExplorer.OnConnectionsChanged -= onConnections;
			studio.MainWindow.Form.Dispose();

			// Only the srv2 connection counts; after UnHookEvents the srv3 connection raises
			// nothing.
			Assert.Equal(1, connections);
		}

		[Fact]
		public void ServerNodes_AndTheDatabasesOfEach()
		{
			// Disconnecting the only server makes ServerNodes null again.
			m_Studio.ObjectExplorer.Disconnect((ExplorerHierarchyNode) Tree.Nodes[0]);
			Assert.Null(ObjectExplorer.ObjectExplorer.ServerNodes);
			m_Studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv1", null, null));
			m_Studio.ObjectExplorer.ConnectToServer(StandInHost.Connection("srv2", "sa", null));

			var servers = ObjectExplorer.ObjectExplorer.ServerNodes.ToList();
			var databases = servers.Select(s => ObjectExplorer.ObjectExplorer.GetDatabasesFromServerNode(s).Single());

			Assert.Equal(new[] { "srv1", "srv2" }, servers.Select(s => s.Name));
			// Each server has one database, Sales; integrated security follows the login, true for
			// srv1 without a user and false for srv2 with "sa".
			Assert.Equal(new[] { "srv1/Sales True", "srv2/Sales False" },
				databases.Select(d => d.ConnectionProperties.ServerName + "/" + d.DatabaseName + " " + d.ConnectionProperties.IntegratedSecurity));
		}

		private static string Describe(IObjectExplorerNode node)
		{
			// Every node these tests describe carries a connection; any other node would make this
			// cast throw InvalidCastException.
			var connected = (IObjectExplorerNodeWithAssociatedConnection) node;
			var text = String.Format("{0} {1}, {2}/{3}, in {4}{5}", node.Type, node.Name, connected.ConnectionProperties.ServerName,
				connected.ConnectionProperties.DatabaseName, connected.ParentFolderType, connected.IsSystemNode ? ", system" : "");
			var folder = node as IObjectExplorerFolderNode;
			var database = node as IObjectExplorerDatabaseNode;
			var withObject = node as IObjectExplorerNodeWithAssociatedObject;
			var column = node as IObjectExplorerColumnNode;
			var parameter = node as IObjectExplorerParameterNode;
			// The checks are independent, so a node with several interfaces gets several parts, as
			// a column node adds both object and column.
			if (folder != null)
				text += ", folder " + folder.FolderType;
			if (database != null)
				text += ", database " + database.DatabaseName;
			if (withObject != null)
				text += String.Format(", object {0}.{1} {2}", withObject.DatabaseObject.Schema, withObject.DatabaseObject.Name, withObject.DatabaseObject.Type);
			if (column != null)
				text += ", column " + column.Column;
			if (parameter != null)
				text += ", parameter " + parameter.Parameter;
			return text;
		}
	}
}
