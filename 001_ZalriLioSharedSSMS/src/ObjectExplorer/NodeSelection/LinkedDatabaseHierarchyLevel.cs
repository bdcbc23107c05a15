/*
 * Finds a catalog under a linked server node. It looks among the entries in the Catalogs folder
 * first, then inside the System Catalogs subfolder.
 */
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    class LinkedDatabaseHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        private readonly string m_Name;

        public LinkedDatabaseHierarchyLevel(string name)
        {
            m_Name = name;
        }

        public TreeNode NavigateFrom(TreeNode objectExplorerRootNode)
        {
            var catalogsFolder = objectExplorerRootNode.NavigateTo(new FolderHierarchyLevel("Catalogs"));
            var linkedDatabase = catalogsFolder.NavigateTo(new ChildHierarchyLevel(m_Name));

            // A catalog found directly under Catalogs is taken before one of the same name under
            // System Catalogs.
            if (linkedDatabase != null)
            {
                return linkedDatabase;
            }
            var systemCatalogs = catalogsFolder.NavigateTo(new FolderHierarchyLevel("System Catalogs"));
            
            //The result may still be null
            return systemCatalogs.NavigateTo(new ChildHierarchyLevel(m_Name));
        }
    }
}
