/*
 * Sends each builder call to one base builder per editor context menu found by CommandBarProvider,
 * so a menu built once shows up in every matching context menu. Every method loops over the inner
 * builders in list order and returns this for chaining. The list is fixed when the object is
 * built; bars added later get nothing. With no matching menu the list is empty and each call does
 * nothing.
 */
namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using EnvDTE80;
    using ZalriLio.Shared.Utils.Logging;

    public class ContextMenuBuilder : IMenuBuilder
    {
        private readonly DTE2 m_Dte;
        /// <summary>
        /// One inner builder per editor context menu bar, filled in the constructor and never
        /// changed.
        /// </summary>
        private readonly IList<IMenuBuilder> m_EditorContextMenus;

        public IMenuBuilder AddCommand(string commandName)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.AddCommand(commandName);
            return this;
        }

        /// <summary>
        /// The image is dropped; the entry is added exactly as by the one-argument overload.
        /// </summary>
        public IMenuBuilder AddCommand(string commandName, Image image)
        {
            return AddCommand(commandName);
        }

        /// <summary>
        /// Every inner builder receives the same sequence of calls, so each BeginSubmenu must be
        /// followed by a matching EndSubmenu for all menus alike.
        /// </summary>
        public IMenuBuilder BeginSubmenu(string caption, string name)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.BeginSubmenu(caption, name);
            return this;
        }

        public IMenuBuilder EndSubmenu()
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.EndSubmenu();
            return this;
        }

        public IMenuBuilder AddSeparator()
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.AddSeparator();
            return this;
        }

        public IMenuBuilder WithSeparatorBefore()
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.WithSeparatorBefore();
            return this;
        }

        public IMenuBuilder Before(int position)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.Before(position);
            return this;
        }

        public IMenuBuilder After(int position)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.After(position);
            return this;
        }

        public IMenuBuilder Before(string commandName)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.Before(commandName);
            return this;
        }

        public IMenuBuilder After(string commandName)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.After(commandName);
            return this;
        }

        public IMenuBuilder AtStart()
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.AtStart();
            return this;
        }

        public IMenuBuilder AtEnd()
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.AtEnd();
            return this;
        }

        /// <summary>
        /// The same director is handed to every inner builder in turn.
        /// </summary>
        public IMenuBuilder BuildUsing(MenuBuildDirector director)
        {
            foreach (IMenuBuilder menu in m_EditorContextMenus)
                menu.BuildUsing(director);
            return this;
        }

        /// <summary>
        /// ToList runs the Select here, so the inner builders are created once, now, and not again
        /// on each later loop.
        /// </summary>
        public ContextMenuBuilder(DTE2 dte, IVSCommandSource commandSource, Func<Type, ILog> getLog)
        {
            m_Dte = dte;
            // Each menu gets a base builder of its own, pointed at that bar by Into.
            m_EditorContextMenus =
                new CommandBarProvider(m_Dte).EditorContextMenus.Select<Microsoft.VisualStudio.CommandBars.CommandBar, IMenuBuilder>(
                    bar => new VSMenuBuilderBase((Commands2) dte.Commands, commandSource, getLog).Into(bar)).ToList();
        }
    }
}
