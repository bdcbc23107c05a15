/*
 * A navigation step that moves up to the node's parent, giving null when the node is a tree root.
 */
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    class ParentHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        public TreeNode NavigateFrom(TreeNode parentNode)
        {
            return parentNode.Parent;
        }
    }
}
