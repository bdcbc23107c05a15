// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's command table, by full name "&lt;progID&gt;.&lt;name&gt;"; the add-in commands
	/// share one guid and are told apart by their IDs.
	/// </summary>
	[StandIn(typeof(Commands2), typeof(Commands))]
	public class StudioCommands
	{
		private const int c_NoID = -1;
		private readonly Dictionary<string, StudioCommand> m_Commands = new Dictionary<string, StudioCommand>(StringComparer.OrdinalIgnoreCase);
		private readonly string m_Guid = Guid.NewGuid().ToString("B").ToUpperInvariant();
		private int m_LastID;

		/// <summary>
		/// Bitmap is Missing.Value without an image: a parameter that a caller may leave out is
		/// [Optional], so that the proxy's reflective call passes Missing through.
		/// </summary>
		public StudioCommand AddNamedCommand2(StudioAddIn addInInstance, string name, string buttonText, string tooltip, bool msoButton, [Optional] object bitmap, ref object[] contextUIGuids, int vsCommandStatusValue, int commandStyleFlags, vsCommandControlType controlType)
		{
			var command = new StudioCommand(this, addInInstance, addInInstance.ProgID + "." + name, m_Guid, ++m_LastID, buttonText, tooltip, bitmap);
			m_Commands.Add(command.Name, command);
			return command;
		}

		/// <summary>
		/// The command with the given full name, or with the given guid and ID.
		/// </summary>
		public StudioCommand Item(object index, int id)
		{
			StudioCommand command;
			if (id == c_NoID)
				m_Commands.TryGetValue((string) index, out command);
			else
				command = m_Commands.Values.FirstOrDefault(c => c.Guid == (string) index && c.ID == id);
			if (command == null)
				throw new ArgumentException(String.Format("The shell has no command {0} {1}", index, id));
			return command;
		}

		public void Raise(string guid, int id, ref object customIn, ref object customOut)
		{
			Item(guid, id).Raise(ref customIn, ref customOut);
		}

		public void CommandInfo(object commandBarControl, out string guid, out int id)
		{
			var command = ((StudioCommandBarButton) commandBarControl).Command;
			guid = command.Guid;
			id = command.ID;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Commands.Values.Select(command => InteropProxy.Wrap<Command>(command)).ToList().GetEnumerator();
		}

		internal void Remove(StudioCommand command)
		{
			m_Commands.Remove(command.Name);
		}
	}
}
