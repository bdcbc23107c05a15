using System.Collections.Generic;
using ZalriLio.SharedSSMS.Menu;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    /// <summary>
    /// Accepts handler objects whose custom commands are added to the Object Explorer context menu.
    /// </summary>
    public interface IObjectExplorerMenuManager
    {
        /// <summary>
        /// Pass in a menu handler which contains custom commands.  Each will be added to the Object Explorer context menu.
        /// </summary>
        void AddToMenuIfNeeded(object menuHandler);

        IList<ExplorerMenuItemBase> ExplorerMenuItems { get; }
    }
}
