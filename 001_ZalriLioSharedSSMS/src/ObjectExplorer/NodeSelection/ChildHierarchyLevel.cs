/*
 * A navigation step that loads a tree node's children and returns the first direct child matching
 * a name, optionally schema-qualified, or null if none matches.
 */
using System.Reflection;
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    class ChildHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        /// <summary>
        /// Shared by all instances and taken from the type of the first parent node navigated;
        /// every later lookup reads it from each child node.
        /// </summary>
        private static PropertyInfo s_NodeNameProperty;
        private readonly string m_Schema;
        private readonly string m_Name;

        public ChildHierarchyLevel(string name)
        {
            m_Name = name;
        }

        public ChildHierarchyLevel(string schema, string name)
        {
            m_Schema = schema;
            m_Name = name;
        }

        public TreeNode NavigateFrom(TreeNode parentNode)
        {
            parentNode.EnumerateChildrenSynchronously();

            //Optimization - reflection is slow so only do once
            if (s_NodeNameProperty == null)
            {
                s_NodeNameProperty = parentNode.GetType().GetProperty("NodeName");
            }
            foreach (TreeNode node in parentNode.Nodes)
            {
                // Both tests must pass. The display text must start with schema.name, or just the
                // name when there is no schema, and NodeName must equal the bare name. For
                // example, schema dbo and name Orders need text starting "dbo.Orders" and a
                // NodeName of "Orders".
                if (node.Text.StartsWith(SchemaQualifiedName) && (s_NodeNameProperty.GetValue(node, null) as string) == m_Name)
                {
                    return node;
                }
            }
            return null;
        }

        private string SchemaQualifiedName
        {
            get
            {
                if (m_Schema != null)
                {
                    return m_Schema + "." + m_Name;
                }
                return m_Name;
            }
        }
    }
}
