/*
 * Finds command bars by name in the DTE's CommandBars collection, and creates the ZalriLio toolbar
 * when it is missing. No bar is cached: every property reads the live collection again on each
 * access, and ZalriLioToolbar runs GetOrCreateToolBar each time.
 */
namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using EnvDTE80;
    using Microsoft.VisualStudio.CommandBars;

    public class CommandBarProvider
    {
        private readonly DTE2 m_Application;

        public CommandBarProvider(DTE2 application)
        {
            m_Application = application;
        }

        private CommandBars CommandBars
        {
            get { return (CommandBars) m_Application.CommandBars; }
        }

        /// <summary>
        /// Names are tried in array order, and the first name matching at least one bar
        /// (case-insensitive) wins, with every bar of that name returned; for example, with no "SQL
        /// Files Editor Context" bar but two "Sql Editor Context Menu" bars, both of those come
        /// back.
        /// </summary>
        public IEnumerable<CommandBar> EditorContextMenus
        {
            get
            {
                var possibleMenus = new[] { "SQL Files Editor Context", "Sql Editor Context Menu", "Code Window" };

                var l = possibleMenus
                    .Select(menuName => (CommandBars.Cast<CommandBar>().
                                          Where(bar => bar.Name.Equals(menuName, StringComparison.OrdinalIgnoreCase))))
                    .FirstOrDefault(commandsBars => commandsBars.Any());

                // When no name matches any bar, the result is an empty sequence, not null.
                if(l == null)
                    return Enumerable.Empty<CommandBar>();
                // ToList runs the lazy query once, so the caller holds a fixed list instead of a
                // query that would scan the collection again.
                return l.ToList();
            }
        }

        public CommandBar MainMenu
        {
            get { return CommandBars["MenuBar"]; }
        }

        public CommandBar TabContextMenu
        {
            get { return CommandBars["Easy MDI Document Window"]; }
        }

        public CommandBar ZalriLioToolbar
        {
            get
            {
                CommandBar menu = GetOrCreateToolBar("ZalriLio");
                return menu;
            }
        }

        public CommandBar ToolsMenu
        {
            get
            {
                CommandBar menu = CommandBars["Tools"];
                return menu;
            }
        }

        private CommandBar GetOrCreateToolBar(string menuName)
        {
            // SingleOrDefault throws if two bars share the name, so a duplicate ZalriLio bar makes
            // this fail rather than pick one.
            var menu = CommandBars.Cast<CommandBar>().SingleOrDefault(commandBar => commandBar.Name == menuName);
            if (menu == null)
            {
                // The name is fixed to "ZalriLio" whatever menuName is passed; new bars are
                // temporary (last argument false), docked at the top, shown, and placed on toolbar
                // row 2.
                menu = CommandBars.Add("ZalriLio", MsoBarPosition.msoBarTop, null, false);
                menu.Visible = true;
                menu.RowIndex = 2;
            }
            return menu;
        }
    }
}
