/*
 * Narrows a connection-bound node to one inside a named database; the folder, object, column and
 * parameter node contracts all build on it.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerNodeWithAssociatedDatabase : IObjectExplorerNodeWithAssociatedConnection
    {
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId="Database",
            Justification="This node's text is displayed, and so the phrase \"database\" is the most appropriate here.")]
        string DatabaseName { get; }
    }
}
