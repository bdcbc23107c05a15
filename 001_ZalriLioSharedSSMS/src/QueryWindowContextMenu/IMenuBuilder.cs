using System.Drawing;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    /// <summary>
    /// Fluent builder of menus and toolbars: each call returns the builder to go on with.
    /// Positions are 1-based.
    /// </summary>
    public interface IMenuBuilder
    {
        IMenuBuilder AddCommand(string commandName);
        IMenuBuilder AddCommand(string commandName, Image image);
        IMenuBuilder BeginSubmenu(string caption, string name);
        IMenuBuilder EndSubmenu();
        IMenuBuilder AddSeparator();
        IMenuBuilder WithSeparatorBefore();
        IMenuBuilder Before(int position);
        IMenuBuilder After(int position);
        IMenuBuilder Before(string commandName);
        IMenuBuilder After(string commandName);
        IMenuBuilder AtStart();
        IMenuBuilder AtEnd();
        IMenuBuilder BuildUsing(MenuBuildDirector buildWith);
    }
}
