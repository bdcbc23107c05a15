/*
 * Builds Windows Forms tool strip items and hooks this manager into an Object Explorer context
 * menu hierarchy. It supplies the item-building hooks that the shared base class declares:
 * separators, submenus that already hold their children, and action items. AddToMenu hands off to
 * AddChild. AddChild reaches into the hierarchy's private lists by reflection, registers this
 * instance as a submenu, and places it directly after the first separator of the default menu
 * handler. If that separator is not found, it places the instance at the end of the list.
 */
using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using ZalriLio.SharedSSMS.Menu;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    public sealed class MenuManager : MenuManagerShared<ToolStripItem>, IWinformsMenuHandler
    {
        protected override ToolStripItem CreateSeparator()
        {
            return new ToolStripSeparator();
        }

        /// <summary>
        /// Child items are built first and passed in, so the submenu is created already holding
        /// them.
        /// </summary>
        protected override ToolStripItem CreateSubMenuItem(ExplorerSubMenuItemBase item, System.Collections.Generic.List<ToolStripItem> childItems)
        {
            var toolStripSubmenuItem = new ToolStripMenuItem(item.ItemText, item.ToolStripImage, childItems.ToArray())
            {
                ImageScaling = ToolStripItemImageScaling.SizeToFit,
                ImageAlign = ContentAlignment.MiddleCenter
            };

            return toolStripSubmenuItem;
        }

        protected override ToolStripItem CreateActionItem(ActionExplorerMenuItemBase item)
        {
            // Clicking the item runs the menu item's own OnAction handler.
            var toolStrip = new ToolStripMenuItem(item.ItemText, item.ToolStripImage, new EventHandler(item.OnAction))
            {
                ImageScaling = ToolStripItemImageScaling.SizeToFit,
                ImageAlign = ContentAlignment.MiddleCenter
            };

            return toolStrip;
        }

        protected override void AddToMenu(HierarchyObject menuHierarchy)
        {
            AddChild(menuHierarchy);
        }

        private void AddChild(HierarchyObject hierarchy)
        {
            // Both lists are private fields of the hierarchy, read by their field names through
            // reflection.
            var menuContents = ReflectionUtils.GetFieldValue<HierarchyObject, ArrayList>(hierarchy, "subMenus");
            var menuItems = ReflectionUtils.GetFieldValue<HierarchyObject, ArrayList>(hierarchy, "menuItemsInOrder");

            menuContents.Add(this);

            // A value of -1 means no matching separator has been found.
            var position = -1;

            for (int i = 0; i < menuItems.Count; i++)
            {
                var mi = menuItems[i];

                var handler = mi as IMenuHandler;

                if (handler != null)
                {
                    var menuItemId = handler.ContextMenuID;

                    if (menuItemId != null)
                    {
                        // All three tests must hold: the context-menu guid, ID 4, and the default
                        // handler's exact type name. The first match ends the search.
                        if (menuItemId.Guid.ToString() == "b574f3b6-89b8-4b45-9255-e393c072441b" && // Guid for object explorer context menus
                            menuItemId.ID == 4 && // Id for first seperator
                            mi.GetType().FullName == "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.DefaultMenuHandler")
                        {
                            position = i;
                            break;
                        }
                    }
                }
            }

            // If there was no match, this goes at the end. Otherwise, a match at index 2 puts this
            // at index 3, just after that separator.
            if (position == -1)
            {
                menuItems.Add(this);
            }
            else
            {
                menuItems.Insert(position + 1, this); // after first seperator
            }
        }
    }
}
