using System;
using System.Collections.Generic;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names {
    /// <summary>
    /// IName representing a sub-object of an object (a column or parameter it may be)
    /// </summary>
    public sealed class SubObjectName : IName, IHasDatabaseProviderName {
        readonly ObjectName m_Owner;

        /// <summary>
        /// Initialises a new instance of the <see cref="SubObjectName" /> class.
        /// </summary>
        /// <param name="databaseProviderName"> The database of the object (e.g. a column or parameter)</param>
        /// <param name="name">The name of the subobject (e.g. a column or parameter)</param>
        /// <param name="subObjectType">Either parameter or column</param>
        /// <param name="owner"> The object the subobject (e.g. a column or parameter) belongs to</param>
        public SubObjectName(IDatabaseProviderName databaseProviderName, string name, SysSubObjectType subObjectType, ObjectName owner) {
            // Unknown is rejected here so GetHierarchyLevels never has to handle it for an
            // instance built through this constructor.
            if (subObjectType == SysSubObjectType.Unknown)
                throw new ArgumentOutOfRangeException("subObjectType", "subObjectType must not be Unknown");
            if (owner == null)
                throw new ArgumentNullException("owner");

            // DatabaseProviderName and Name are not checked for null and stay settable after
            // construction.
            DatabaseProviderName = databaseProviderName;
            Name = name;
            SubObjectType = subObjectType;

            m_Owner = owner;
        }

        #region IName Members

        /// <inheritdoc/>
        public IDatabaseProviderName DatabaseProviderName { get; set; }

        /// <inheritdoc/>
        public string Name { get; set; }

        /// <inheritdoc/>
        public SysSubObjectType SubObjectType { get; private set; }

        #endregion

        #region IHierarchyLevelConvertible Members

        /// <inheritdoc/>
        public IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels() {
            // Re-checks Unknown because SubObjectType cannot change after construction; any other
            // value outside Column, Parameter and Index still yields the owner path plus the child
            // with no folder level.
            if (SubObjectType == SysSubObjectType.Unknown)
                throw new ArgumentOutOfRangeException("SubObjectType", "Only SubObjectNames of type Column, Parameter and Index are currently supported");

            // The owner's levels come first so the path runs from the server down to the table or
            // routine, then the folder, then this child.
            foreach (IObjectExplorerHierarchyLevel hierarchyLevel in m_Owner.GetHierarchyLevels())
                yield return hierarchyLevel;

            switch (SubObjectType) {
                case SysSubObjectType.Column:
                    yield return new FolderHierarchyLevel("Columns");
                    break;
                case SysSubObjectType.Parameter:
                    yield return new FolderHierarchyLevel("Parameters");
                    break;
                case SysSubObjectType.Index:
                    yield return new FolderHierarchyLevel("Indexes");
                    break;
            }

            // Name is not validated, so a null or empty name still produces a final child level.
            yield return new ChildHierarchyLevel(Name);
        }

        #endregion
    }
}
