// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// Object Explorer over a real TreeView: a node for each connected server, whose children are
	/// enumerated from the in-memory catalog when they are first needed.
	/// </summary>
	public class ObjectExplorerService : IObjectExplorerService
	{
		private readonly TreeView m_Tree = new TreeView { Dock = DockStyle.Left, Width = 250 };

		public ObjectExplorerService()
		{
			m_Tree.BeforeExpand += OnBeforeExpand;
			m_Tree.NodeMouseClick += OnNodeMouseClick;
			// Made at once, as the shown tree's is: a TreeView raises AfterSelect only with a handle.
			m_Tree.CreateControl();
		}

		public TreeView Tree
		{
			get { return m_Tree; }
		}

		public event EventHandler ConnectionsChanged;

		public void ConnectToServer(UIConnectionInfo connection)
		{
			m_Tree.Nodes.Add(new ExplorerHierarchyNode(CatalogEntry.Server(connection.ServerName), null, connection));
			OnConnectionsChanged();
		}

		public void Disconnect(ExplorerHierarchyNode serverNode)
		{
			m_Tree.Nodes.Remove(serverNode);
			OnConnectionsChanged();
		}

		private void OnConnectionsChanged()
		{
			var handler = ConnectionsChanged;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}

		private static void OnBeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			((ExplorerHierarchyNode) e.Node).EnumerateChildren(false);
		}

		private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				m_Tree.SelectedNode = e.Node;
				((ExplorerHierarchyNode) e.Node).HierarchyObject.CreateContextMenu().Show(m_Tree, e.Location);
			}
		}
	}
}
