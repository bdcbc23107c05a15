/*
 * Describes a node for one parameter of a database object, following the same pattern as the
 * column node but exposing a Parameter name string.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerParameterNode : IObjectExplorerNodeWithAssociatedObject
    {
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "parameter",
            Justification = "\"parameter\" here is a noun, and so type names are appropriate. The alternative would be to sacrifice brevity or clarity.")]
        string Parameter { get; }
    }
}
