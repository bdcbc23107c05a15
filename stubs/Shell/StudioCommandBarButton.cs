// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A button that runs a command, with the command's button text as its caption.
	/// </summary>
	[StandIn(typeof(CommandBarButton), typeof(CommandBarControl))]
	public class StudioCommandBarButton : StudioCommandBarControl
	{
		private readonly StudioCommand m_Command;

		public StudioCommandBarButton(StudioCommand command)
		{
			m_Command = command;
			Caption = command.ButtonText;
		}

		public StudioCommand Command
		{
			get { return m_Command; }
		}

		public override MsoControlType Type
		{
			get { return MsoControlType.msoControlButton; }
		}

		public object Picture { get; set; }
	}
}
