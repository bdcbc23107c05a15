/*
 * Object Explorer node for a parameter of a database object. It holds the object, the parameter
 * name and the database name, and the ObjectExplorerNode base keeps the connection, parent folder
 * type and system flag.
 */
using System;

using JetBrains.Annotations;

using ZalriLio.SharedSSMS.Interface;

using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [DoNotObfuscateType]
    internal class ObjectExplorerParameterNode : ObjectExplorerNode, IObjectExplorerParameterNode
    {
        private readonly IDatabaseObject m_DatabaseObject;
        private readonly string m_Parameter;
        private readonly string m_DatabaseName;

        /// <summary>
        /// Short form of the constructor: FolderType.Unknown and a non-system node. parameter
        /// carries no NotNull mark here.
        /// </summary>
        internal ObjectExplorerParameterNode(IConnectionProperties connectionProperties, [NotNull] IDatabaseObject databaseObject, string parameter, [NotNull] string databaseName)
            : this(connectionProperties, FolderType.Unknown, false, databaseObject, parameter, databaseName)
        {
        }

        internal ObjectExplorerParameterNode(IConnectionProperties connectionProperties, FolderType parentFolderType, bool isSystemNode, [NotNull] IDatabaseObject databaseObject, string parameter, [NotNull] string databaseName)
            : base(
                connectionProperties, parentFolderType, isSystemNode)
        {
            // databaseObject is the only argument checked at run time, and a null one throws
            // ArgumentNullException. A null parameter or databaseName is stored as given.
            if (databaseObject == null)
            {
                throw new ArgumentNullException("databaseObject");
            }
            m_DatabaseObject = databaseObject;
            m_Parameter = parameter;
            m_DatabaseName = databaseName;
        }

        public IDatabaseObject DatabaseObject
        {
            get { return m_DatabaseObject; }
        }

        /// <summary>
        /// Can be null, because the constructor accepts a null parameter.
        /// </summary>
        public string Parameter
        {
            get { return m_Parameter; }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
        }
    }
}
