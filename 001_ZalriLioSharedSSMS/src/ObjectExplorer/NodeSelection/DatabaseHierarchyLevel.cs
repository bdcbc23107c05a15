/*
 * Finds a database node under a server's root node. It looks among the user databases in the
 * Databases folder first, then inside its System Databases subfolder.
 */
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    class DatabaseHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        private readonly string m_Name;

        public DatabaseHierarchyLevel(string name)
        {
            m_Name = name;
        }

        public TreeNode NavigateFrom(TreeNode objectExplorerRootNode)
        {
            var databasesFolder = objectExplorerRootNode.NavigateTo(new FolderHierarchyLevel("Databases"));
            var database = databasesFolder.NavigateTo(new ChildHierarchyLevel(m_Name));

            // A user database with the requested name is taken before any system database of the
            // same name.
            if (database != null)
            {
                return database;
            }
            var systemDatabases = databasesFolder.NavigateTo(new FolderHierarchyLevel("System Databases"));

            //The result may still be null
            return systemDatabases.NavigateTo(new ChildHierarchyLevel(m_Name));
        }
    }
}
