// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A menu, toolbar, context menu or submenu: a named list of controls.
	/// </summary>
	[StandIn(typeof(CommandBar))]
	public class StudioCommandBar
	{
		private readonly StudioCommandBarControls m_Controls = new StudioCommandBarControls();

		public StudioCommandBar(string name)
		{
			Name = name;
		}

		public string Name { get; set; }

		public bool Visible { get; set; }

		public int RowIndex { get; set; }

		public StudioCommandBarControls Controls
		{
			get { return m_Controls; }
		}
	}
}
