// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's command table and command bars, and the AddIn objects it hands to add-ins.
	/// </summary>
	public partial class Studio
	{
		/// <summary>
		/// The menus that the shell starts with; any other bar is a toolbar.
		/// </summary>
		private static readonly string[] s_Menus = { "MenuBar", "Tools", "SQL Files Editor Context" };
		private readonly StudioCommands m_Commands = new StudioCommands();
		private readonly StudioCommandBars m_CommandBars = new StudioCommandBars(s_Menus);

		public StudioCommands Commands
		{
			get { return m_Commands; }
		}

		public StudioCommandBars CommandBars
		{
			get { return m_CommandBars; }
		}

		/// <summary>
		/// The AddIn that the shell gives an add-in object when it connects it; the commands made
		/// through it are sent to that object's IDTCommandTarget.
		/// </summary>
		public AddIn AddIn(string progID, object addInObject)
		{
			return InteropProxy.Wrap<AddIn>(new StudioAddIn(progID, addInObject));
		}
	}
}
