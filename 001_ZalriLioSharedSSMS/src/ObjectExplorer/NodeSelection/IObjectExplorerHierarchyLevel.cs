/*
 * One step of a tree walk, mapping a parent TreeNode to another TreeNode.
 */
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    public interface IObjectExplorerHierarchyLevel
    {
        TreeNode NavigateFrom(TreeNode parentNode);
    }
}
