using System;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Menu
{

    // Base class which is used to create submenus in the explorer menu
    public abstract class ExplorerSubMenuItemBase : ExplorerMenuItemBase
    {
        private readonly ExplorerMenuItemBase[] m_Children;

        /// <summary>
        /// The children array is kept as passed, not copied, and must not be null: AppliesTo and
        /// GetApplicableChildren iterate it directly.
        /// </summary>
        protected ExplorerSubMenuItemBase(params ExplorerMenuItemBase[] children)
        {
            m_Children = children;
        }

        // a submenu appears on the explorer menu when any of its children applies
        public override bool AppliesTo(ObjectExplorer.IObjectExplorerNode oeNode)
        {
            // With no children the submenu never applies, so it is hidden rather than shown empty.
            foreach (var child in m_Children)
            {
                if(child.AppliesTo(oeNode))
                {
                    return true;
                }
            }
            return false;

        }
        // gets a list of popup menu items that apply to the OE node passed in
        public ExplorerMenuItemBase[] GetApplicableChildren(ObjectExplorer.IObjectExplorerNode oeNode)
        {
            // Keeps the children's declared order; an empty array when none apply.
            return  Array.FindAll(m_Children, c => c.AppliesTo(oeNode));
        }


    }
}
