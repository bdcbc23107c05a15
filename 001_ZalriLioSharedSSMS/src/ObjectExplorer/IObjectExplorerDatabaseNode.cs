namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    /// <summary>
    /// Node for a database itself; DatabaseName names it.
    /// </summary>
    public interface IObjectExplorerDatabaseNode : IObjectExplorerNodeWithAssociatedDatabase
    {
    }
}
