// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// A node of the Object Explorer tree for a catalog entry, with its server's connection; its
	/// children appear on EnumerateChildren.
	/// </summary>
	public class ExplorerHierarchyNode : TreeNode
	{
		private static readonly Guid s_ContextMenuGuid = new Guid("b574f3b6-89b8-4b45-9255-e393c072441b");
		private readonly CatalogEntry m_Entry;
		private readonly string m_Urn;
		private readonly string m_ChildOwnerUrn;
		private readonly UIConnectionInfo m_Connection;
		private readonly HierarchyObject m_HierarchyObject;
		private bool m_Enumerated;

		/// <summary>
		/// ownerUrn is the Urn of the object the entry sits under, null for a server.
		/// </summary>
		public ExplorerHierarchyNode(CatalogEntry entry, string ownerUrn, UIConnectionInfo connection)
			: base(entry.Text)
		{
			m_Entry = entry;
			m_Urn = entry.GetUrn(ownerUrn);
			// A folder is no part of the Urns of what it holds.
			m_ChildOwnerUrn = entry.IsFolder ? ownerUrn : m_Urn;
			m_Connection = connection;
			m_HierarchyObject = new HierarchyObject(
				new DefaultMenuHandler(new CommandID(s_ContextMenuGuid, 1), "Refresh", delegate { EnumerateChildren(true); }),
				new DefaultMenuHandler(new CommandID(s_ContextMenuGuid, 4), "-", null));
			if (entry.Children.Length > 0)
			{
				// Stands for the children until they are enumerated, so that the node can be expanded.
				Nodes.Add(String.Empty);
			}
		}

		public string NodeName
		{
			get { return m_Entry.Name; }
		}

		public string Urn
		{
			get { return m_Urn; }
		}

		public UIConnectionInfo Connection
		{
			get { return m_Connection; }
		}

		public HierarchyObject HierarchyObject
		{
			get { return m_HierarchyObject; }
		}

		/// <summary>
		/// Makes the child nodes once, or anew on refresh.
		/// </summary>
		public void EnumerateChildren(bool refresh)
		{
			if (m_Enumerated && !refresh)
				return;
			Nodes.Clear();
			foreach (var child in m_Entry.Children)
			{
				Nodes.Add(new ExplorerHierarchyNode(child, m_ChildOwnerUrn, m_Connection));
			}
			m_Enumerated = true;
		}
	}
}
