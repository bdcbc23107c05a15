// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System.Collections;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// The menu handlers of a node; its context menu is built from them in the order of
	/// menuItemsInOrder, each time it opens. Add-ins reach both lists by their field names.
	/// </summary>
	public class HierarchyObject
	{
		private readonly ArrayList subMenus = new ArrayList();
		private readonly ArrayList menuItemsInOrder = new ArrayList();

		public HierarchyObject(params IMenuHandler[] menuHandlers)
		{
			subMenus.AddRange(menuHandlers);
			menuItemsInOrder.AddRange(menuHandlers);
		}

		public ContextMenuStrip CreateContextMenu()
		{
			var menu = new ContextMenuStrip();
			foreach (var handler in menuItemsInOrder)
			{
				var winformsHandler = handler as IWinformsMenuHandler;
				if (winformsHandler != null)
					menu.Items.AddRange(winformsHandler.GetMenuItems());
				else
					menu.Items.Add(((DefaultMenuHandler) handler).CreateMenuItem());
			}
			return menu;
		}
	}
}
