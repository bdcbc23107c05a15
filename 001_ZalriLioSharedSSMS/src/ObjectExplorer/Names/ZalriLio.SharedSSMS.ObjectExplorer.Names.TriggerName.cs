/*
 * Names a trigger and turns it into the chain of Object Explorer levels that leads to its node.
 * Without an owner the trigger counts as database-level, and its path runs from the database
 * provider name through the Programmability and Database Triggers folders. With an owner, the path
 * extends the owner's own path with a Triggers folder. In both cases the trigger's name is the
 * last level.
 */
using System;
using System.Collections.Generic;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;
using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names {
    /// <summary>
    /// IName representing a trigger (database trigger or table or view trigger)
    /// </summary>
    public sealed class TriggerName : IName, IHasDatabaseProviderName {
        /// <summary>
        /// Null only when the two-argument constructor is used; IsDDLTrigger treats that null as
        /// meaning a database-level trigger.
        /// </summary>
        readonly ObjectName m_Owner;

        public TriggerName(IDatabaseProviderName databaseProviderName, string name) {
            DatabaseProviderName = databaseProviderName;
            Name = name;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so the provider and name are set before the
        /// check; a null owner throws instead of quietly producing a database-level trigger.
        /// </summary>
        public TriggerName(IDatabaseProviderName databaseProviderName, string name, ObjectName owner) : this(databaseProviderName, name) {
            if (owner == null)
                throw new ArgumentNullException("owner");
            m_Owner = owner;
        }

        #region IName Members

        /// <inheritdoc/>
        public IDatabaseProviderName DatabaseProviderName { get; set; }

        /// <inheritdoc/>
        public string Name { get; set; }

        public bool IsDDLTrigger {
            get { return m_Owner == null; } // if it does not have an owner, it is a database level trigger
        }

        [DoNotCaptureVariables]
        public override string ToString() {
            // The owner is not part of the text, so a table trigger formats like a database
            // trigger; e.g. database Sales and name trg_Audit give [Sales].[trg_Audit].
            return string.Format("[{0}].[{1}]", DatabaseProviderName.Database, Name);
        }

        #endregion

        #region IHierarchyLevelConvertible Members

        /// <inheritdoc/>
        public IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels() {
            // The method is an iterator, so this test and the calls to the provider or owner run
            // only when the result is enumerated, not when it is called.
            if (IsDDLTrigger) {
                foreach (IObjectExplorerHierarchyLevel hierarchyLevel in DatabaseProviderName.GetHierarchyLevels())
                    yield return hierarchyLevel;
                yield return new FolderHierarchyLevel("Programmability");
                yield return new FolderHierarchyLevel("Database Triggers");
                yield return new ChildHierarchyLevel(Name);
            } else {
                foreach (IObjectExplorerHierarchyLevel hierarchyLevel in m_Owner.GetHierarchyLevels())
                    yield return hierarchyLevel;
                yield return new FolderHierarchyLevel("Triggers");
                yield return new ChildHierarchyLevel(Name);
            }
        }

        #endregion
    }
}
