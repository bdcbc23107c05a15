namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    /// <summary>
    /// Node for a database object such as a table, view or procedure.
    /// </summary>
    public interface IObjectExplorerObjectNode : IObjectExplorerNodeWithAssociatedObject
    {
    }
}
