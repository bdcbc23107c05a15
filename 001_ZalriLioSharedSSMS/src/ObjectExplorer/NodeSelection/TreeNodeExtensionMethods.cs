using System;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    public static class TreeNodeExtensionMethods
    {
        public static TreeNode NavigateTo(this TreeNode node, IObjectExplorerHierarchyLevel hierarchyLevel)
        {
            return hierarchyLevel.NavigateFrom(node);
        }
        /// <summary>
        /// Tree nodes must be touched on the UI thread, so calls from other threads are marshalled
        /// there and wait until done.
        /// </summary>
        public static void EnumerateChildrenSynchronously(this TreeNode node)
        {
            if (node.TreeView.InvokeRequired)
            {
                node.TreeView.Invoke(new Action(() => EnumerateChildrenSynchronously(node)));
                return;
            }

            //Deliberately extract the EnumerateChildren method at runtime rather than compile time.  This is because EnumerateChildren does not exist in SSMS2005 but we still need to call it in 2008
            var nodeType = node.GetType();
            // Found by reflection; node types without EnumerateChildren(bool) are left alone, with
            // no error.
            var method = nodeType.GetMethod("EnumerateChildren", new[]{typeof(bool)});
            if (method != null)
            {
                // False is passed as the single argument the method takes.
                method.Invoke(node, new object[] {false});
            }
        }
    }
}
