/*
 * Kinds of part within an object; Unknown, at 0, is the default.
 */
namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public enum SysSubObjectType
    {
        Unknown,
        Column,
        Parameter,
        Index
    }
}
