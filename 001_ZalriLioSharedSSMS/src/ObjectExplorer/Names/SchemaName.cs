/*
 * Names a schema inside a database and maps it to the Object Explorer path used to find its node.
 * The path is the database provider's own levels, then the Security folder, then the Schemas
 * folder, then the schema itself.
 */
using System.Collections.Generic;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    public sealed class SchemaName : IName, IHasDatabaseProviderName
    {
        public SchemaName(IDatabaseProviderName databaseProviderName, string schema)
        {
            DatabaseProviderName = databaseProviderName;
            Schema = schema;
        }

        public IDatabaseProviderName DatabaseProviderName { get; set; }
        public string Schema { get; set; }

        [DoNotCaptureVariables]
        public override string ToString()
        {
            // Builds a bracketed two-part name: database Sales and schema dbo give
            // "[Sales].[dbo]". It reads DatabaseProviderName, so a null provider throws here.
            return string.Format("[{0}].[{1}]", DatabaseProviderName.Database, Schema);
        }

        /// <summary>
        /// Levels are yielded lazily and in tree order, because the node selector walks them one at
        /// a time from the connection's root node.
        /// </summary>
        public IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels()
        {
            foreach (var hierarchyLevel in DatabaseProviderName.GetHierarchyLevels())
            {
                yield return hierarchyLevel;
            }
            yield return new FolderHierarchyLevel("Security");
            yield return new FolderHierarchyLevel("Schemas");
            // The last level is the schema's own node, passed with a null first argument.
            yield return new ChildHierarchyLevel(null, Schema);
        }
    }
}
