using System.Collections.Generic;
using ZalriLio.SharedSSMS.Menu;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
	/// <summary>
	/// Class used to add our own menu to the object explorer treeview
	/// </summary>
	public class ObjectExplorerMenuManager : VersionSpecificClass<IObjectExplorerMenuManager>
	{
		/// <summary>
		/// Private so that only the static members are used; they forward to the version-specific
		/// implementation.
		/// </summary>
		private ObjectExplorerMenuManager()
		{
		}

		public static void AddToMenuIfNeeded(object menuHandler)
		{
			Implementation.AddToMenuIfNeeded(menuHandler);
		}

		/// <summary>
		/// Menu items that the implementation adds to the explorer tree's context menu.
		/// </summary>
		public static IList<ExplorerMenuItemBase> ExplorerMenuItems
		{
			get
			{
				return Implementation.ExplorerMenuItems;
			}
		}
	}
}
