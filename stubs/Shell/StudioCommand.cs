// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A named command made by an add-in; the shell asks that add-in's IDTCommandTarget for its
	/// status and sends it the command to execute.
	/// </summary>
	[StandIn(typeof(Command))]
	public class StudioCommand
	{
		private readonly StudioCommands m_Commands;
		private readonly StudioAddIn m_AddIn;
		private readonly string m_Name;
		private readonly string m_Guid;
		private readonly int m_ID;
		private readonly string m_ButtonText;
		private readonly string m_Tooltip;
		private readonly object m_Bitmap;

		public StudioCommand(StudioCommands commands, StudioAddIn addIn, string name, string guid, int id, string buttonText, string tooltip, object bitmap)
		{
			m_Commands = commands;
			m_AddIn = addIn;
			m_Name = name;
			m_Guid = guid;
			m_ID = id;
			m_ButtonText = buttonText;
			m_Tooltip = tooltip;
			m_Bitmap = bitmap;
			Bindings = new object[0];
		}

		public string Name
		{
			get { return m_Name; }
		}

		public string Guid
		{
			get { return m_Guid; }
		}

		public int ID
		{
			get { return m_ID; }
		}

		public string ButtonText
		{
			get { return m_ButtonText; }
		}

		public string Tooltip
		{
			get { return m_Tooltip; }
		}

		public object Bitmap
		{
			get { return m_Bitmap; }
		}

		public object Bindings { get; set; }

		public bool IsAvailable
		{
			get { return (QueryStatus() & vsCommandStatus.vsCommandStatusEnabled) != 0; }
		}

		public void Delete()
		{
			m_Commands.Remove(this);
		}

		public StudioCommandBarButton AddControl(StudioCommandBar owner, int position)
		{
			var button = new StudioCommandBarButton(this);
			owner.Controls.Insert(button, position);
			return button;
		}

		/// <summary>
		/// Executes the command through its add-in when the add-in reports it enabled.
		/// </summary>
		public void Raise(ref object customIn, ref object customOut)
		{
			if (!IsAvailable)
				return;
			var handled = false;
			Target.Exec(m_Name, vsCommandExecOption.vsCommandExecOptionDoDefault, ref customIn, ref customOut, ref handled);
		}

		private IDTCommandTarget Target
		{
			get { return (IDTCommandTarget) m_AddIn.Object; }
		}

		private vsCommandStatus QueryStatus()
		{
			var status = vsCommandStatus.vsCommandStatusUnsupported;
			object text = null;
			Target.QueryStatus(m_Name, vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref status, ref text);
			return status;
		}
	}
}
