/*
 * Describes a folder node inside a database, tagged with a FolderType.
 */
namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public interface IObjectExplorerFolderNode : IObjectExplorerNodeWithAssociatedDatabase
    {
        FolderType FolderType
        { 
            get;
        }
    }
}
