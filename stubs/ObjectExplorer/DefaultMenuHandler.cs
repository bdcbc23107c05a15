// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// One of the shell's own entries of a node's context menu; the text "-" makes a separator.
	/// </summary>
	public class DefaultMenuHandler : IMenuHandler
	{
		private readonly CommandID m_ContextMenuID;
		private readonly string m_Text;
		private readonly EventHandler m_Click;

		public DefaultMenuHandler(CommandID contextMenuID, string text, EventHandler click)
		{
			m_ContextMenuID = contextMenuID;
			m_Text = text;
			m_Click = click;
		}

		public CommandID ContextMenuID
		{
			get { return m_ContextMenuID; }
		}

		public ToolStripItem CreateMenuItem()
		{
			if (m_Text == "-")
				return new ToolStripSeparator();
			return new ToolStripMenuItem(m_Text, null, m_Click);
		}
	}
}
