/*
 * Delegate that takes a builder and returns one, so configuration steps can chain.
 */
namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    public delegate IMenuBuilder MenuBuildDirector(IMenuBuilder builder);
}
