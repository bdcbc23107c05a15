using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Menu
{
    // Base class which is used to create dynamic menus
    public abstract class DynamicMenuItemListBase : ExplorerMenuItemBase
    {
        /// <summary>
        /// Supplies the items to show in place of this entry for the given node; the entry itself
        /// is never shown as text.
        /// </summary>
        public abstract ExplorerMenuItemBase[] GetApplicableChildren(ObjectExplorer.IObjectExplorerNode oeNode);
        
        // dynamic lists need to return a blank string for their text as they aren't text menu items
        public override string ItemText
        {
            get { return string.Empty; }
        }
        
        // dynamic lists need to return null for their image as they aren't shown as menu items
        public override System.Drawing.Image ItemImage
        {
            get {return null;}
        }

    }
}
