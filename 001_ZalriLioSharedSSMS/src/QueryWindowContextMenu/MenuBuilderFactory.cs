namespace ZalriLio.SharedSSMS.QueryWindowContextMenu
{
    using System;
    using EnvDTE80;
    using Microsoft.VisualStudio.CommandBars;
    using ZalriLio.Shared.Utils.Logging;

    /// <summary>
    /// Creates builders already pointed at the main menu, the Tools menu or the ZalriLio toolbar; a
    /// null log factory becomes a NullLogger factory.
    /// </summary>
    public class MenuBuilderFactory : IMenuBuilderFactory
    {
        private readonly DTE2 m_Dte2;
        private readonly IVSCommandSource m_CommandSource;
        private readonly CommandBarProvider m_CommandBarProvider;

        public MenuBuilderFactory(DTE2 dte2, IVSCommandSource commandSource)
        {
            m_Dte2 = dte2;
            m_CommandSource = commandSource;
            m_CommandBarProvider = new CommandBarProvider(m_Dte2);
        }

        public IMenuBuilder MainMenuBuilder(Func<Type, ILog> getLog = null)
        {
            return BuilderIn(m_CommandBarProvider.MainMenu, getLog);
        }

        public IMenuBuilder ZalriLioToolbarBuilder(Func<Type, ILog> getLog = null)
        {
            return BuilderIn(m_CommandBarProvider.ZalriLioToolbar, getLog);
        }

        public IMenuBuilder ToolsMenuBuilder(Func<Type, ILog> getLog = null)
        {
            return BuilderIn(m_CommandBarProvider.ToolsMenu, getLog);
        }

        public bool ZalriLioToolbarVisibility
        {
            get
            {
                // Reading or setting visibility goes through ZalriLioToolbar, so the toolbar is
                // created if it does not exist yet.
                return m_CommandBarProvider.ZalriLioToolbar.Visible;
            }
            set
            {
                m_CommandBarProvider.ZalriLioToolbar.Visible = value;
            }
        }

        private IMenuBuilder BuilderIn(CommandBar commandBar, Func<Type, ILog> getLog)
        {
            if(getLog == null)
            {
                // Builders log unconditionally, so a missing log factory is replaced rather than
                // left null.
                getLog = delegate {return new NullLogger();};
            }
            var builder = new CommandBarBuilder(m_Dte2, m_CommandSource, getLog);
            // The builder must be attached to its bar before any command is added.
            builder.Into(commandBar);
            return builder;
        }
    }
}
