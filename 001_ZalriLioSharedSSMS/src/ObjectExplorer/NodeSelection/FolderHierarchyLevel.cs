using System;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    /// <summary>
    /// Matches a folder directly beneath the given node by full path, ignoring case.
    /// </summary>
    class FolderHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        private readonly string m_Name;

        public FolderHierarchyLevel(string name)
        {
            m_Name = name;
        }

        public TreeNode NavigateFrom(TreeNode parentNode)
        {
            // Loads lazy children first so a folder not yet expanded can still be found.
            parentNode.EnumerateChildrenSynchronously();

            foreach (TreeNode node in parentNode.Nodes)
            {
                //Match on the full path in case a similarly named database is also in OE,
                //also accepting the "(filtered)" variant of the folder name.
                if (String.Equals(node.FullPath, parentNode.FullPath + @"\" + m_Name, StringComparison.OrdinalIgnoreCase)
                    || String.Equals(node.FullPath, parentNode.FullPath + @"\" + m_Name + " (filtered)", StringComparison.OrdinalIgnoreCase))
                {
                    return node;
                }
            }
            return null;
        }
    }
}
