/*
 * Builds entries in one chosen command bar, with all builder behaviour coming from
 * VSMenuBuilderBase. Each static helper makes a new MenuBuilderFactory for the given DTE and
 * command source, asks it for a builder already pointed at the main menu, the ZalriLio toolbar or
 * the Tools menu, and casts the result back to this type.
 */
namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    using System;
    using EnvDTE80;
    using Microsoft.VisualStudio.CommandBars;
    using ZalriLio.Shared.Utils.Logging;

    public class CommandBarBuilder : VSMenuBuilderBase
    {
        /// <summary>
        /// The constructor is internal, so code outside the assembly gets instances through the
        /// static helpers or MenuBuilderFactory; DTE's Commands is cast to Commands2 for the base
        /// class.
        /// </summary>
        internal CommandBarBuilder(DTE2 dte, IVSCommandSource commandSource, Func<Type, ILog> getLog)
            : base((Commands2) dte.Commands, commandSource, getLog)
        {
        }

        public static CommandBarBuilder MainMenuBuilder(DTE2 dte,
                                                        IVSCommandSource commandController,
                                                        Func<Type, ILog> getLog)
        {
            // The factory returns IMenuBuilder, but its BuilderIn creates a CommandBarBuilder, so
            // this cast holds.
            return (CommandBarBuilder) new MenuBuilderFactory(dte, commandController).MainMenuBuilder(getLog);
        }

        public static CommandBarBuilder ZalriLioToolbarBuilder(DTE2 dte,
                                                              IVSCommandSource commandController,
                                                              Func<Type, ILog> getLog)
        {
            return (CommandBarBuilder) new MenuBuilderFactory(dte, commandController).ZalriLioToolbarBuilder(getLog);
        }

        public static CommandBarBuilder ToolsMenuBuilder(DTE2 dte,
                                                         IVSCommandSource commandController,
                                                         Func<Type, ILog> getLog)
        {
            return (CommandBarBuilder) new MenuBuilderFactory(dte, commandController).ToolsMenuBuilder(getLog);
        }
    }
}
