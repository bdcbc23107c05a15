// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System.ComponentModel.Design;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// An entry of a node's context menu, known by its command.
	/// </summary>
	public interface IMenuHandler
	{
		CommandID ContextMenuID { get; }
	}
}
