using System;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using EnvDTE80;
using ZalriLio.Shared.Utils.Logging;

namespace ZalriLio.SharedSSMS.Commands
{
	/// <summary>
	/// Sets the keyboard bindings of DTE commands, keeping those that a user has already given.
	/// </summary>
	public class Bindings
	{
		private readonly Commands2 m_Commands;
		private readonly ILog m_Log;

		public Bindings(Commands2 commands, Func<Type, ILog> getLog)
		{
			m_Commands = commands;
			m_Log = getLog(GetType());
		}

		public static IEnumerable<string> GetBindingStrings(Command command)
		{
			var bindings = command.Bindings as object[];
			if (bindings == null)
				return Enumerable.Empty<string>();
			return bindings.Select(binding => Convert.ToString(binding));
		}

		/// <summary>
		/// The defaults are applied where reset is asked for or the command is new (no existing
		/// bindings were read); the command is then fetched again from the shell.
		/// </summary>
		public Command UpdateBindings(Command command, object[] existingBindings, string[] defaultBindings, bool reset)
		{
			if (!reset && existingBindings != null)
			{
				m_Log.DebugFormat("Keeping the bindings of {0}", command.Name);
				return command;
			}
			m_Log.DebugFormat("Setting the bindings of {0} to ({1})", command.Name, string.Join("|", defaultBindings));
			command.Bindings = defaultBindings.Cast<object>().ToArray();
			return m_Commands.Item(command.Name);
		}
	}
}
