using System.Collections.Generic;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    /// <summary>
    /// Names a database on a server; only the database part is used to navigate, since the path
    /// starts at the server node.
    /// </summary>
    public class DatabaseName : IDatabaseProviderName
    {
        /// <summary>
        /// The name of the server on which this database resides.
        /// </summary>
        public string Server { [DoNotCaptureVariables] get; [DoNotCaptureVariables] set; }
        /// <summary>
        /// The name of this Database.
        /// </summary>
        public string Database { [DoNotCaptureVariables] get; [DoNotCaptureVariables] set; }

        /// <summary>
        /// Gets a list of the steps required to navigate the object explorer to this name. 
        /// </summary>
        /// <returns></returns>
        public virtual IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels()
        {
            // A single level: DatabaseHierarchyLevel finds the database under the Databases
            // folder, or under System Databases.
            yield return new DatabaseHierarchyLevel(Database);
        }

        public DatabaseName(string server, string database)
        {
            Server = server;
            Database = database;
        }
    }
}
