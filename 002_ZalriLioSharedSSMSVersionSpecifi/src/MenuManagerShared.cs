using System.Collections.Generic;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using ZalriLio.SharedSSMS.Menu;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Puts the add-in's ExplorerMenuItems on the context menus of the Object Explorer nodes whose
    /// menu handlers it is given; T is the item type of the host's menus.
    /// </summary>
    public abstract class MenuManagerShared<T> : IObjectExplorerMenuManager
    {
        private readonly List<ExplorerMenuItemBase> m_ExplorerMenuItems = new List<ExplorerMenuItemBase>();
        private readonly List<HierarchyObject> m_MenuHierarchies = new List<HierarchyObject>();

        protected abstract T CreateSeparator();

        protected abstract T CreateSubMenuItem(ExplorerSubMenuItemBase item, List<T> childItems);

        protected abstract T CreateActionItem(ActionExplorerMenuItemBase item);

        protected abstract void AddToMenu(HierarchyObject menuHierarchy);

        public IList<ExplorerMenuItemBase> ExplorerMenuItems
        {
            get { return m_ExplorerMenuItems; }
        }

        /// <summary>
        /// Each node's menu gets this manager once, however often the node is selected.
        /// </summary>
        public void AddToMenuIfNeeded(object menuHandler)
        {
            var menuHierarchy = menuHandler as HierarchyObject;
            if (menuHierarchy != null && !m_MenuHierarchies.Contains(menuHierarchy))
            {
                m_MenuHierarchies.Add(menuHierarchy);
                AddToMenu(menuHierarchy);
            }
        }

        /// <summary>
        /// The items for the selected node, made anew each time its menu opens.
        /// </summary>
        public T[] GetMenuItems()
        {
            return CreateMenuItems(m_ExplorerMenuItems, SharedSSMS.ObjectExplorer.ObjectExplorer.ObjectExplorerSelection).ToArray();
        }

        private List<T> CreateMenuItems(IEnumerable<ExplorerMenuItemBase> items, IObjectExplorerNode node)
        {
            var menuItems = new List<T>();
            foreach (var item in items)
            {
                if (!item.AppliesTo(node))
                {
                    continue;
                }
                var subMenu = item as ExplorerSubMenuItemBase;
                var dynamicList = item as DynamicMenuItemListBase;
                var action = item as ActionExplorerMenuItemBase;
                if (subMenu != null)
                {
                    menuItems.Add(CreateSubMenuItem(subMenu, CreateMenuItems(subMenu.GetApplicableChildren(node), node)));
                }
                else if (dynamicList != null)
                {
                    // A dynamic list shows its children in its place.
                    menuItems.AddRange(CreateMenuItems(dynamicList.GetApplicableChildren(node), node));
                }
                else if (item is ExplorerMenuSeparatorBase)
                {
                    menuItems.Add(CreateSeparator());
                }
                else if (action != null)
                {
                    menuItems.Add(CreateActionItem(action));
                }
            }
            return menuItems;
        }
    }
}
