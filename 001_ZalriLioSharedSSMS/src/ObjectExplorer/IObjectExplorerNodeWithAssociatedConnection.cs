/*
 * Extends a node with the connection it belongs to, its parent folder's type and a system-node
 * flag.
 */
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerNodeWithAssociatedConnection : IObjectExplorerNode
    {
        IConnectionProperties ConnectionProperties { get; }
        FolderType ParentFolderType { get; }
        bool IsSystemNode { get; }
    }
}
