/*
 * Finds the root tree node for a connection and tries to focus a given node; acceptWithoutUser
 * defaults to false.
 */
using System.Windows.Forms;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    public interface IObjectExplorerTreeNodeProvider
    {
        void TryFocusNode(TreeNode nodeToSelect);
        TreeNode GetRootNodeForConnection(IConnectionProperties connectionProperties, bool acceptWithoutUser = false);
    }
}
