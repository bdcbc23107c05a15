/*
 * Represents an Object Explorer folder node. On top of the connection and the parent context kept
 * by ObjectExplorerNode, it records the folder's kind and the database it belongs to, both fixed
 * at construction.
 */
using System;
using JetBrains.Annotations;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation
{
    [SmartAssembly.Attributes.DoNotObfuscate]
    class ObjectExplorerFolderNode : ObjectExplorerNode, IObjectExplorerFolderNode
    {
        private readonly FolderType m_FolderType;
        private readonly string m_DatabaseName;

        internal ObjectExplorerFolderNode (
            [NotNull]SharedSSMS.Interface.IConnectionProperties connectionProperties,
            FolderType parentFolderType,
            bool isSystemNode,
            FolderType folderType,
            [NotNull]String databaseName)
            : base(connectionProperties, parentFolderType, isSystemNode)
        {
            m_FolderType = folderType;
            m_DatabaseName = databaseName;
        }

        public FolderType FolderType
        {
            get
            {
                return m_FolderType;
            }
        }

        public string DatabaseName
        {
            get { return m_DatabaseName; }
        }
    }
}
