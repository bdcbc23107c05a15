// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A submenu: a control that opens a command bar of its own.
	/// </summary>
	[StandIn(typeof(CommandBarPopup), typeof(CommandBarControl))]
	public class StudioCommandBarPopup : StudioCommandBarControl
	{
		private readonly StudioCommandBar m_CommandBar = new StudioCommandBar(String.Empty);

		public StudioCommandBar CommandBar
		{
			get { return m_CommandBar; }
		}

		public override MsoControlType Type
		{
			get { return MsoControlType.msoControlPopup; }
		}
	}
}
