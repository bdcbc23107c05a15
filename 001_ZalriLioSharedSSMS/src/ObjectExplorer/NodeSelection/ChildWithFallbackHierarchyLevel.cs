/*
 * A child-lookup step with a fallback route. If the child isn't directly under the parent, it
 * follows a chain of levels (by default one folder) and searches again at the end of that chain.
 */
using System.Windows.Forms;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    class ChildWithFallbackHierarchyLevel : IObjectExplorerHierarchyLevel
    {
        private readonly string m_Schema;
        private readonly string m_Name;
        private readonly IObjectExplorerHierarchyLevel[] m_FallbackHierarchy;

        /// <summary>
        /// Shorthand for a fallback chain that holds a single folder level.
        /// </summary>
        public ChildWithFallbackHierarchyLevel(string schema, string name, string fallbackFolderName)
            :this(schema, name, new IObjectExplorerHierarchyLevel[]{new FolderHierarchyLevel(fallbackFolderName)})
        {
        }

        public ChildWithFallbackHierarchyLevel(string schema, string name, params IObjectExplorerHierarchyLevel[] fallbackHierarchy)
        {
            m_Schema = schema;
            m_Name = name;
            m_FallbackHierarchy = fallbackHierarchy;
        }

        public TreeNode NavigateFrom(TreeNode parentNode)
        {
            var child = new ChildHierarchyLevel(m_Schema, m_Name);
            var result = parentNode.NavigateTo(child);
            // On a miss, the fallback levels are applied in order, starting from the parent. For
            // example, with fallback folder X the path becomes parent, then X, then the child. The
            // second lookup may still return null.
            if (result == null)
            {
                foreach (var fallbackLevel in m_FallbackHierarchy)
                {
                    parentNode = parentNode.NavigateTo(fallbackLevel);
                }
                result = parentNode.NavigateTo(child);
            }
            return result;
        }
    }
}
