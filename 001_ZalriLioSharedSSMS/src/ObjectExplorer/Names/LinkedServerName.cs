using System.Collections.Generic;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    /// <summary>
    /// Names a database reached through a linked server; the wrapped DatabaseName carries the
    /// server and database parts.
    /// </summary>
    public sealed class LinkedServerName : IDatabaseProviderName
    {
        private readonly string m_LinkedServerName;

        public DatabaseName DatabaseName { get; set; }

        public LinkedServerName(string linkedServerName, DatabaseName databaseName)
        {
            DatabaseName = databaseName;
            m_LinkedServerName = linkedServerName;
        }

        public IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels()
        {
            // When rewritten, the path is the plain database path under the local Databases
            // folder; otherwise it goes through Server Objects, Linked Servers and the link name.
            if (RewrittenToLocalServer)
            {
                //This happens (or used to happen!) when one linked server connects to another linked server
                //E.g. 
                //link1-->link2--->DatabaseX which gets rewritten to be just DatabaseX due to the link1=link2 connection security context
                //Then we need to navigate under the normal Databases node rather than the Linked Servers node in OE.
                if (string.IsNullOrEmpty(DatabaseName.Database))
                {
                    yield break;
                }
                foreach (var databaseHierarchyLevel in DatabaseName.GetHierarchyLevels())
                {
                    yield return databaseHierarchyLevel;
                }
            }
            else
            {
                yield return new FolderHierarchyLevel("Server Objects");
                yield return new FolderHierarchyLevel("Linked Servers");
                yield return new ChildHierarchyLevel(m_LinkedServerName);
                // With no database the path ends at the linked server node itself.
                if (string.IsNullOrEmpty(Database))
                {
                    yield break;
                }
                // Linked databases live under a Catalogs folder, not Databases, hence the separate
                // level type.
                yield return new LinkedDatabaseHierarchyLevel(DatabaseName.Database);
            }
        }

        /// <summary>
        /// Database and Server read through DatabaseName, so a null DatabaseName makes them throw.
        /// </summary>
        public string Database
        {
            [DoNotCaptureVariables]
            get { return DatabaseName.Database; }
        }

        public string Server
        {
            [DoNotCaptureVariables]
            get { return DatabaseName.Server; }
        }

        public string Name
        {
            [DoNotCaptureVariables]
            get { return m_LinkedServerName; }
        }

        public bool RewrittenToLocalServer { get; set; }
    }
}
