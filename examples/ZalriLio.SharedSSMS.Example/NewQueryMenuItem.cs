/*
 * A context menu item for Object Explorer. AppliesTo limits it to nodes that carry a connection,
 * which is what lets OnAction cast the node without checking it first.
 */
using EnvDTE80;
using ZalriLio.SharedSSMS.Menu;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Example
{
	/// <summary>
	/// Opens a new query window on the selected node's connection, holding the node's name.
	/// </summary>
	public class NewQueryMenuItem : ActionExplorerMenuItemBase
	{
		private readonly DTE2 m_Dte;

		public NewQueryMenuItem(DTE2 dte)
		{
			m_Dte = dte;
		}

		public override string ItemText
		{
			get { return "New Query Here"; }
		}

		public override bool AppliesTo(IObjectExplorerNode oeNode)
		{
			return oeNode is IObjectExplorerNodeWithAssociatedConnection;
		}

		protected override void OnAction(IObjectExplorerNode node)
		{
			var connection = ((IObjectExplorerNodeWithAssociatedConnection) node).ConnectionProperties;
			// The writer starts at the end of the new window's text and is disposed as soon as the
			// node's name has been written.
			using (var writer = QueryWindowManager.CreateNewQueryWindow(m_Dte, connection, null))
			{
				writer.Write(node.Name);
			}
		}
	}
}
