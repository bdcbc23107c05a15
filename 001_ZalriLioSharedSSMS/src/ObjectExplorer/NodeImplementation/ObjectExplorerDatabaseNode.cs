/*
 * Object Explorer node for a database, holding only its name on top of the connection data kept by
 * the ObjectExplorerNode base.
 */
using ZalriLio.SharedSSMS.Interface;

using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [DoNotObfuscateType]
    internal class ObjectExplorerDatabaseNode : ObjectExplorerNode, IObjectExplorerDatabaseNode
    {
        private readonly string m_DatabaseName;

        /// <summary>
        /// Short form of the constructor: FolderType.Unknown and a non-system node.
        /// </summary>
        internal ObjectExplorerDatabaseNode(IConnectionProperties connectionProperties, string databaseName)
            : this(connectionProperties, FolderType.Unknown, false, databaseName)
        {
        }

        internal ObjectExplorerDatabaseNode(IConnectionProperties connectionProperties, FolderType parentFolderType, bool isSystemNode, string databaseName)
            : base(
                connectionProperties, parentFolderType, isSystemNode)
        {
            // The name is stored without a null check.
            m_DatabaseName = databaseName;
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
        }
    }
}
