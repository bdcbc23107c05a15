/*
 * Identifies a database object by its server and database, schema, name, id and type, and turns it
 * into the chain of Object Explorer hierarchy levels that leads to its node. GetHierarchyLevels
 * first yields the database levels from DatabaseProviderName, then the type-specific folder and
 * child levels from GetTopLevelObjectHierarchyLevels, which passes programmability types on to
 * GetProgrammabilityObjectHierarchyLevels. Triggers are handed entirely to TriggerName. Equals and
 * GetHashCode use the same six parts, so equal names always hash alike.
 */
using System;
using System.Collections.Generic;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    public class ObjectName : IName, IHasDatabaseProviderName
    {
        private SysObjectType m_Type;
        public string Schema { get; set; }
        public string Object { get; set; }
        public long ID { get; set; }
        public IDatabaseProviderName DatabaseProviderName { get; set; }

        public SysObjectType Type
        {
            get { return m_Type; }
            // Setting SystemTable turns IsSystemObject on, but no other value turns it off, so a
            // later change of Type leaves it true.
            set
            {
                m_Type = value;
                if (m_Type == SysObjectType.SystemTable)
                {
                    IsSystemObject = true;
                }
            }
        }

        /// <summary>
        /// Can also be set directly. For function types it adds a "System Functions" folder to the
        /// path.
        /// </summary>
        public bool IsSystemObject { get; set; }

        /// <summary>
        /// Only Object is set here. Until DatabaseProviderName is assigned, ToString, GetHashCode,
        /// Equals and GetHierarchyLevels dereference null and throw.
        /// </summary>
        public ObjectName(string objName)
        {
            Object = objName;
        }

        [DoNotCaptureVariables]
        public ObjectName(IDatabaseProviderName databaseProviderName, string schema, string obj, long id, SysObjectType type)
            : this(obj)
        {
            DatabaseProviderName = databaseProviderName;
            Schema = schema;
            ID = id;
            // Type is assigned last and through the property, so a SystemTable type also sets
            // IsSystemObject.
            Type = type;
        }

        [DoNotCaptureVariables]
        public override string ToString()
        {
            // For example, database "Sales", schema "dbo" and object "Orders" give
            // "[Sales].[dbo].[Orders]". Server is left out here, even though Equals compares it.
            return string.Format("[{0}].[{1}].[{2}]", DatabaseProviderName.Database, Schema, Object);
        }

        public override int GetHashCode()
        {
            // The cast keeps only the low 32 bits of ID. A null Schema or Object throws here.
            return DatabaseProviderName.Server.GetHashCode() ^ DatabaseProviderName.Database.GetHashCode() ^ Schema.GetHashCode() ^ Object.GetHashCode() ^ (int)ID ^ (int)Type;
        }

        /// <summary>
        /// Compares the parts that GetHashCode combines; DatabaseProviderName must be non-null.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as ObjectName;
            // Strings are compared with ==, which is ordinal and case-sensitive. Both sides need a
            // non-null DatabaseProviderName.
            return other != null && DatabaseProviderName.Server == other.DatabaseProviderName.Server && DatabaseProviderName.Database == other.DatabaseProviderName.Database
                && Schema == other.Schema && Object == other.Object && ID == other.ID && Type == other.Type;
        }

        public IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels()
        {
            if(Type == SysObjectType.Trigger)
            {
                // Only the provider name and Object are passed, so Schema plays no part in a
                // trigger's path.
                var triggerName = new TriggerName(DatabaseProviderName, Object);
                foreach(var triggerLevel in triggerName.GetHierarchyLevels())
                    yield return triggerLevel;
                yield break;
            }

            // The database levels come first, so every level yielded after them sits under the
            // database node.
            foreach(var databaseLevel in DatabaseProviderName.GetHierarchyLevels())
                yield return databaseLevel;

            foreach(var topLevelObject in GetTopLevelObjectHierarchyLevels())
                yield return topLevelObject;
        }

        private IEnumerable<IObjectExplorerHierarchyLevel> GetTopLevelObjectHierarchyLevels()
        {
            // Any type not listed here, such as ServiceQueue, yields nothing after the database
            // levels.
            switch (Type)
            {
                case SysObjectType.UserTable:
                case SysObjectType.SystemTable:
                    yield return new FolderHierarchyLevel("Tables");
                    // The "System Tables" fallback is shared by user and system tables.
                    yield return new ChildWithFallbackHierarchyLevel(Schema, Object, "System Tables");
                    break;
                
                case SysObjectType.View:
                    yield return new FolderHierarchyLevel("Views");
                    yield return new ChildWithFallbackHierarchyLevel(Schema, Object, "System Views");
                    break;

                case SysObjectType.Synonym:
                    yield return new FolderHierarchyLevel("Synonyms");
                    yield return new ChildHierarchyLevel(Schema, Object);
                    break;

                case SysObjectType.StoredProcedure:
                case SysObjectType.Rule:
                case SysObjectType.PlanGuide:
                case SysObjectType.ScalarFunction:
                case SysObjectType.TableValuedFunction:
                case SysObjectType.InlineTableValueFunction:
                case SysObjectType.TableType:
                    foreach (var programmabilityLevel in GetProgrammabilityObjectHierarchyLevels())
                        yield return programmabilityLevel;
                    break;
            }
        }

        private IEnumerable<IObjectExplorerHierarchyLevel> GetProgrammabilityObjectHierarchyLevels()
        {
            // Every programmability type starts with this folder before its own subfolders.
            yield return new FolderHierarchyLevel("Programmability");

            switch (Type)
            {
                case SysObjectType.StoredProcedure:
                    yield return new FolderHierarchyLevel("Stored Procedures");
                    yield return new ChildWithFallbackHierarchyLevel(Schema, Object, "System Stored Procedures");
                    break;

                case SysObjectType.Rule:
                    yield return new FolderHierarchyLevel("Rules");
                    yield return new ChildHierarchyLevel(Schema, Object);
                    break;

                case SysObjectType.PlanGuide:
                    yield return new FolderHierarchyLevel("Plan Guides");
                    // Plan guides are identified by Object alone, without a schema.
                    yield return new ChildHierarchyLevel(Object);
                    break;

                case SysObjectType.ScalarFunction:
                case SysObjectType.TableValuedFunction:
                case SysObjectType.InlineTableValueFunction:
                    yield return new FolderHierarchyLevel("Functions");
                    // A non-system scalar function yields Programmability, Functions,
                    // Scalar-valued Functions, then the child. A system one has System Functions
                    // inserted after Functions.
                    if (IsSystemObject)
                    {
                        yield return new FolderHierarchyLevel("System Functions");
                    }
                    var folderName = GetFunctionObjectFolder(Type);
                    yield return new FolderHierarchyLevel(folderName);
                    // Here the fallback is a sequence of levels (parent, then System Functions,
                    // then the same type folder) rather than a single folder name.
                    yield return new ChildWithFallbackHierarchyLevel(
                        Schema, Object, new ParentHierarchyLevel(), new FolderHierarchyLevel("System Functions"), new FolderHierarchyLevel(folderName));
                    break;

                case SysObjectType.TableType:
                    yield return new FolderHierarchyLevel("Types");
                    yield return new FolderHierarchyLevel("User-Defined Table Types");
                    yield return new ChildHierarchyLevel(Schema, Object);
                    break;

                case SysObjectType.ClrTrigger:
                case SysObjectType.Trigger:
                    break;
                    
                case SysObjectType.ServiceQueue:
                    break;
            }
        }

        /// <summary>
        /// Maps a function type to its folder name. Any other type throws ArgumentException, but
        /// the only caller reaches it from the function cases.
        /// </summary>
        private string GetFunctionObjectFolder(SysObjectType functionType)
        {
            switch (functionType)
            {
                case SysObjectType.ScalarFunction:
                    return "Scalar-valued Functions";

                case SysObjectType.TableValuedFunction:
                case SysObjectType.InlineTableValueFunction:
                    return "Table-valued Functions";

                default:
                    throw new ArgumentException("You must pass in a function type", "functionType");
            }
        }
    }
}
