/*
 * Checks that an Object Explorer node's context menu takes the add-in items from the static
 * ObjectExplorerMenuManager.ExplorerMenuItems list that apply to that node, and runs an item's
 * action on the selected node. The tests fill the list with subclasses of each item base, select a
 * node with ObjectExplorer.Select, and build the menu from the selected ExplorerHierarchyNode's
 * HierarchyObject. The constructor hooks Object Explorer events with the DTE; Dispose unhooks
 * them, clears the static list and disposes the main form so no state reaches the next test. Texts
 * flattens menu items to strings, showing separators as "-".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.SharedSSMS.Menu;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ObjectExplorerMenuTests : IDisposable
	{
		private const string c_Srv1 = "Data Source=srv1;Integrated Security=true";
		private static readonly DatabaseName s_Sales = new DatabaseName("srv1", "Sales");
		/// <summary>
		/// A user table in Sales on srv1, the server StandInHost.Start connected.
		/// </summary>
		private static readonly ObjectName s_Orders = new ObjectName(s_Sales, "dbo", "Orders", 0, SysObjectType.UserTable);
		private readonly Studio m_Studio = StandInHost.Start("srv1");

		public ObjectExplorerMenuTests()
		{
			ObjectExplorer.ObjectExplorer.HookUpEvents(m_Studio.Dte);
		}

		public void Dispose()
		{
			ObjectExplorer.ObjectExplorer.UnHookEvents();
			ObjectExplorerMenuManager.ExplorerMenuItems.Clear();
			m_Studio.MainWindow.Form.Dispose();
		}

		[Fact]
		public void ContextMenu_HoldsTheAddInsItemsThatApply_AndRunsTheActionOnTheSelectedNode()
		{
			var script = new TestAction("Script", "Table");
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(script);
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestAction("Alter view", "View"));
			// Tools keeps only Compare, and View tools, none of whose children apply to a table,
			// is left out.
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestSubMenu("Tools", new TestAction("Compare", "Table"), new TestAction("Design", "View")));
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestSubMenu("View tools", new TestAction("Design", "View")));
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestSeparator());
			// The dynamic list is expanded in place into its applicable children, so only "Recent
			// 1" appears for a table.
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestDynamicList(new TestAction("Recent 1", "Table"), new TestAction("Recent 2", "View")));

			ObjectExplorer.ObjectExplorer.Select(s_Orders, c_Srv1);
			var menu = ((ExplorerHierarchyNode) ((TreeView) ObjectExplorer.ObjectExplorer.OeTreeControl).SelectedNode).HierarchyObject.CreateContextMenu();
			// Item 2 is Script, after the shell's own Refresh and separator; clicking it runs
			// OnAction on the selected Orders node.
			menu.Items[2].PerformClick();

			Assert.Equal(new[] { "Refresh", "-", "Script", "Tools", "-", "Recent 1" }, Texts(menu.Items));
			Assert.Equal(new[] { "Compare" }, Texts(((ToolStripMenuItem) menu.Items[3]).DropDownItems));
			Assert.Equal("Table Orders", script.Runs.Single());
		}

		[Fact]
		public void ContextMenu_GetsTheAddInsItemsOnce_HoweverOftenTheNodeIsSelected()
		{
			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new TestAction("Script", "Table"));
			// A second hook on top of the constructor's; several selections of the node must still
			// add the items only once.
			ObjectExplorer.ObjectExplorer.HookUpEvents();

			ObjectExplorer.ObjectExplorer.Select(s_Orders, c_Srv1);
			ObjectExplorer.ObjectExplorer.Select(s_Sales, c_Srv1);
			ObjectExplorer.ObjectExplorer.Select(s_Orders, c_Srv1);
			ObjectExplorer.ObjectExplorer.UnHookEvents();
			var menu = ((ExplorerHierarchyNode) ((TreeView) ObjectExplorer.ObjectExplorer.OeTreeControl).SelectedNode).HierarchyObject.CreateContextMenu();

			Assert.Equal(new[] { "Refresh", "-", "Script" }, Texts(menu.Items));
		}

		private static IEnumerable<string> Texts(ToolStripItemCollection items)
		{
			return items.Cast<ToolStripItem>().Select(i => i is ToolStripSeparator ? "-" : i.Text);
		}

		private class TestAction : ActionExplorerMenuItemBase
		{
			private readonly string m_Text;
			private readonly string m_NodeType;
			public readonly List<string> Runs = new List<string>();

			public TestAction(string text, string nodeType)
			{
				m_Text = text;
				m_NodeType = nodeType;
			}

			public override string ItemText
			{
				get { return m_Text; }
			}

			/// <summary>
			/// Matches the node's Type, such as "Table" or "View".
			/// </summary>
			public override bool AppliesTo(IObjectExplorerNode oeNode)
			{
				return oeNode.Type == m_NodeType;
			}

			protected override void OnAction(IObjectExplorerNode node)
			{
				// Records type and name, giving "Table Orders" for the selected table.
				Runs.Add(node.Type + " " + node.Name);
			}
		}

		private class TestSubMenu : ExplorerSubMenuItemBase
		{
			private readonly string m_Text;

			public TestSubMenu(string text, params ExplorerMenuItemBase[] children)
				: base(children)
			{
				m_Text = text;
			}

			public override string ItemText
			{
				get { return m_Text; }
			}
		}

		private class TestSeparator : ExplorerMenuSeparatorBase
		{
			public override bool AppliesTo(IObjectExplorerNode oeNode)
			{
				return true;
			}
		}

		private class TestDynamicList : DynamicMenuItemListBase
		{
			private readonly ExplorerMenuItemBase[] m_Children;

			public TestDynamicList(params ExplorerMenuItemBase[] children)
			{
				m_Children = children;
			}

			public override bool AppliesTo(IObjectExplorerNode oeNode)
			{
				return true;
			}

			public override ExplorerMenuItemBase[] GetApplicableChildren(IObjectExplorerNode oeNode)
			{
				// Keeps only children whose AppliesTo accepts the node, e.g. just "Recent 1" for a
				// table.
				return Array.FindAll(m_Children, c => c.AppliesTo(oeNode));
			}
		}
	}
}
