/*
 * Object Explorer node for a single column of a database object. It keeps the object, the column
 * name and the database name, and the ObjectExplorerNode base holds the connection, parent folder
 * type and system flag.
 */
using System;

using JetBrains.Annotations;

using ZalriLio.SharedSSMS.Interface;

using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [DoNotObfuscateType]
    internal class ObjectExplorerColumnNode : ObjectExplorerNode, IObjectExplorerColumnNode
    {
        private readonly string m_DatabaseName;
        private readonly IDatabaseObject m_DatabaseObject;
        private readonly string m_Column;
        
        /// <summary>
        /// Short form of the constructor: the parent folder type becomes FolderType.Unknown and the
        /// node is marked as not a system node.
        /// </summary>
        internal ObjectExplorerColumnNode(IConnectionProperties connectionProperties, [NotNull] IDatabaseObject databaseObject, [NotNull] string column, [NotNull] string databaseName)
            : this(connectionProperties, FolderType.Unknown, false, databaseObject, column, databaseName)
        {
        }

        internal ObjectExplorerColumnNode(IConnectionProperties connectionProperties, FolderType parentFolderType, bool isSystemNode, [NotNull] IDatabaseObject databaseObject, [NotNull] string column, [NotNull] string databaseName)
            : base(
                connectionProperties, parentFolderType, isSystemNode)
        {
            // Only databaseObject and column are checked, and each throws ArgumentNullException
            // when null. databaseName is stored without a check, so a null here comes back out of
            // DatabaseName.
            if (databaseObject == null)
            {
                throw new ArgumentNullException("databaseObject");
            }
            if (column == null)
            {
                throw new ArgumentNullException("column");
            }
            m_DatabaseObject = databaseObject;
            m_Column = column;
            m_DatabaseName = databaseName;
        }

        /// <summary>
        /// The properties only read fields set once in the constructor, so a node never changes
        /// after it is built.
        /// </summary>
        public IDatabaseObject DatabaseObject
        {
            get { return m_DatabaseObject; }
        }

        public string Column
        {
            get { return m_Column; }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
        }
    }
}
