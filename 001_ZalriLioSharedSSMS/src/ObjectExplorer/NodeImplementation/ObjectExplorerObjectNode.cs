/*
 * Object Explorer node for a database object such as a table or procedure. It pairs the
 * IDatabaseObject with the name of its database, and the ObjectExplorerNode base holds the
 * connection, folder type and system flag.
 */
using System;

using JetBrains.Annotations;

using ZalriLio.SharedSSMS.Interface;

using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [DoNotObfuscateType]
    internal class ObjectExplorerObjectNode : ObjectExplorerNode, IObjectExplorerObjectNode
    {
        private readonly IDatabaseObject m_DatabaseObject;
        private readonly string m_DatabaseName;

        /// <summary>
        /// Short form of the constructor: the parent folder type becomes FolderType.Unknown and the
        /// node is marked as not a system node.
        /// </summary>
        internal ObjectExplorerObjectNode(IConnectionProperties connectionProperties, [NotNull] IDatabaseObject databaseObject, [NotNull] string databaseName)
            : this(connectionProperties, FolderType.Unknown, false, databaseObject, databaseName)
        {
        }

        internal ObjectExplorerObjectNode(IConnectionProperties connectionProperties, FolderType parentFolderType, bool isSystemNode, [NotNull] IDatabaseObject databaseObject, [NotNull] string databaseName)
            : base(
                connectionProperties, parentFolderType, isSystemNode)
        {
            // A null databaseObject throws ArgumentNullException before any field is set.
            if (databaseObject == null)
            {
                throw new ArgumentNullException("databaseObject");
            }
            m_DatabaseObject = databaseObject;
            // databaseName has no runtime check, so a null passes straight through to the
            // DatabaseName property.
            m_DatabaseName = databaseName;
        }

        public IDatabaseObject DatabaseObject
        {
            get { return m_DatabaseObject; }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
        }
    }
}
