/*
 * Describes an Object Explorer node for a single column, adding the column's name to the object,
 * database and connection it inherits.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerColumnNode : IObjectExplorerNodeWithAssociatedObject
    {
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames",
            MessageId = "column",
            Justification = "\"column\" here is a noun, and so type names are appropriate. The alternative would be to sacrifice brevity or clarity.")]
        string Column { get; }
    }
}
