/*
 * Adds the database object the node belongs to, one level below its database.
 */
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerNodeWithAssociatedObject : IObjectExplorerNodeWithAssociatedDatabase
    {
        IDatabaseObject DatabaseObject { get; }
    }
}
