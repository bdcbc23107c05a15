using System.Collections.Generic;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;
using ZalriLio.SharedSSMS.Interface;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    /// <summary>
    /// Finds the tree node for a name and focuses it, walking down from the connection's root one
    /// level at a time.
    /// </summary>
    public class ObjectExplorerNodeSelector
    {
        private readonly IObjectExplorerTreeNodeProvider m_ExplorerTreeNodeProvider;

        public ObjectExplorerNodeSelector(IObjectExplorerTreeNodeProvider explorerTreeNodeProvider)
        {
            m_ExplorerTreeNodeProvider = explorerTreeNodeProvider;
        }

        public void Select(IName name, IConnectionProperties connectionProperties)
        {
            var parentName = name.GetDatabaseProviderName();
            TreeNode treeNode = null;
            // With a linked server name, a root for the linked connection itself is looked up
            // first.
            if (parentName is LinkedServerName)
            {
                // See if there's an OE tree that matches the one from the linked server - in which case, we should use the real one, not the linked
                // This saves us from highlighting something in the linked server (which doesn't exist in SQL Prompt and comes out funny)
                // when there is a real connection that matches it
                var linkedConnectionProperties = parentName.GetConnectionProperties(true);
                // The flag is set only when a matching real connection is found, so the name's
                // levels can resolve against the local tree.
                treeNode = m_ExplorerTreeNodeProvider.GetRootNodeForConnection(linkedConnectionProperties, true);
                if (treeNode != null)
                {
                    ((LinkedServerName)parentName).RewrittenToLocalServer = true;
                }
            }
            // Falls back to the connection given by the caller when no linked match was found or
            // the name is not a linked server name.
            if (treeNode == null)
            {
                treeNode = m_ExplorerTreeNodeProvider.GetRootNodeForConnection(connectionProperties, false);
            }
            // No tree for this connection is open, so nothing is selected.
            if (treeNode == null)
            {
                return;
            }
            foreach (var hierarchyLevel in GetHierarchyLevels(name))
            {
                treeNode = treeNode.NavigateTo(hierarchyLevel);
                // Stops at the first level that cannot be found and leaves the current focus
                // unchanged, rather than focusing a partial match.
                if (treeNode == null)
                {
                    return;
                }
            }
            m_ExplorerTreeNodeProvider.TryFocusNode(treeNode);
        }

        private IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels(IName name)
        {
            return name.GetHierarchyLevels();
        }
    }
}
