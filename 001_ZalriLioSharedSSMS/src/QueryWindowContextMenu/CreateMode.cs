namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    /// <summary>
    /// GetDteCommand uses CreateIfNotPresent unless another mode is passed.
    /// </summary>
    public enum CreateMode
    {
        DoNotCreate, // Will throw exception if it does not exist
        CreateIfNotPresent, // Will create if it does not already exist
        AlwaysRecreate // Will recreate the command, overriding any existing command
    }
}
