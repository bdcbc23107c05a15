using System;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Menu
{
    // Base class which is used to perform an action on the selected OE node
    public abstract class ActionExplorerMenuItemBase : ExplorerMenuItemBase
    {
        // runs the action on the current Object Explorer selection
        public virtual void OnAction(object sender, EventArgs e)
        {
            // Passes whatever is selected when the menu fires, so the handler sees the node the
            // user right-clicked.
            OnAction(ObjectExplorer.ObjectExplorer.ObjectExplorerSelection);
        }
        // derived classes must implement this method 
        protected abstract void OnAction(ObjectExplorer.IObjectExplorerNode node);
        
    }

}
