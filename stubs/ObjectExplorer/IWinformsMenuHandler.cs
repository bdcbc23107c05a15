// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// A handler that gives its own items each time a node's context menu is built.
	/// </summary>
	public interface IWinformsMenuHandler
	{
		ToolStripItem[] GetMenuItems();
	}
}
