using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Menu
{
    // Base class which is used to create menu separators
    public abstract class ExplorerMenuSeparatorBase : ExplorerMenuItemBase
    {
        // menu separators need to return a '-' for their text 
        public override string ItemText
        {
            // A single dash is the text a Windows Forms menu renders as a separator line.
            get { return "-";}
        }
    }
}
