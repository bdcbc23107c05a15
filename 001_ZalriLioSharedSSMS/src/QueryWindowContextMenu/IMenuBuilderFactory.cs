/*
 * Creates menu builders for the main menu, a toolbar and the Tools menu, each optionally given a
 * function mapping a type to a log.
 */
using System;
using ZalriLio.Shared.Utils.Logging;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    public interface IMenuBuilderFactory
    {
        IMenuBuilder MainMenuBuilder(Func<Type, ILog> getLog = null);
        IMenuBuilder ZalriLioToolbarBuilder(Func<Type, ILog> getLog = null);
        IMenuBuilder ToolsMenuBuilder(Func<Type, ILog> getLog = null);
        bool ZalriLioToolbarVisibility { get; set; }
    }
}
