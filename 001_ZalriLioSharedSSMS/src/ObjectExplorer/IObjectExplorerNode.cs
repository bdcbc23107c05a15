/*
 * Base contract for every node type here: a name, a type and a path, all settable.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerNode
    {
        string Name { get; set; }

        /// <summary>
        /// The four attributes only silence analysis warnings about the name Type and do not change
        /// behaviour.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Type")]
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "type")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotMatchKeywords", MessageId="type")]
        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="type")]
        string Type { get; set; }
        string Path { get; set; }
    }
}
