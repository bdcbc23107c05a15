/*
 * Base Object Explorer node that carries fixed context: its connection properties, the folder type
 * it sits under and whether it is a system node. It also has settable Name, Path and Type strings.
 */
using System;
using JetBrains.Annotations;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [SmartAssembly.Attributes.DoNotObfuscateType]
    class ObjectExplorerNode : IObjectExplorerNodeWithAssociatedConnection
    {
        private readonly SharedSSMS.Interface.IConnectionProperties m_ConnectionProperties;
        private readonly FolderType m_ParentFolderType;
        private readonly bool m_IsSystemNode;

        public IConnectionProperties ConnectionProperties
        {
            get
            {
                return m_ConnectionProperties;
            }
        }

        public FolderType ParentFolderType
        {
            get
            {
                return m_ParentFolderType;
            }
        }

        public bool IsSystemNode
        {
            get
            {
                return m_IsSystemNode;
            }
        }

        /// <summary>
        /// With no arguments, the node is bound to ConnectionProperties.InvalidConnection with an
        /// Unknown parent folder, so it still has a non-null connection.
        /// </summary>
        internal ObjectExplorerNode() : this(SharedSSMS.ConnectionProperties.InvalidConnection, FolderType.Unknown, false) { }

        /// <summary>
        /// For nodes where only the connection is known: the parent folder is Unknown and the node
        /// is not a system node.
        /// </summary>
        internal ObjectExplorerNode([NotNull]SharedSSMS.Interface.IConnectionProperties connectionProperties) : this(connectionProperties, FolderType.Unknown, false) { }

        internal ObjectExplorerNode([NotNull]SharedSSMS.Interface.IConnectionProperties connectionProperties, FolderType parentFolderType, bool isSystemNode)
        {
            // Every constructor chains here, so this check keeps ConnectionProperties from ever
            // being null.
            if (connectionProperties == null)
            {
                throw new ArgumentNullException("connectionProperties");
            }
            m_ConnectionProperties = connectionProperties;
            m_ParentFolderType = parentFolderType;
            m_IsSystemNode = isSystemNode;
        }

        #region IObjectExplorerNode Members

        /// <summary>
        /// No constructor sets Name, Path or Type; they stay null until a caller assigns them.
        /// </summary>
        public string Name { get; set; }

        public string Path { get; set; }

        public string Type { get; set; }

        #endregion
    }
}
