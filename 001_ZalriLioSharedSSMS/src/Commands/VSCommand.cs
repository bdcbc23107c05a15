using System;
using EnvDTE;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Commands
{
	/// <summary>
	/// One registered command: the add-in's ICommand with its cached DTE command, answering the
	/// shell's status and execute calls for it.
	/// </summary>
	public class VSCommand
	{
		private readonly ICommand m_PromptCommand;
		private readonly Action<Action> m_ErrorHandler;

		public VSCommand(ICommand promptCommand, Action<Action> errorHandler)
		{
			m_PromptCommand = promptCommand;
			m_ErrorHandler = errorHandler;
		}

		public ICommand PromptCommand
		{
			get { return m_PromptCommand; }
		}

		public Command DteCommand { get; set; }

		public void QueryStatus(vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
		{
			var commandStatus = m_PromptCommand.Status;
			status = vsCommandStatus.vsCommandStatusSupported;
			if ((commandStatus & CommandStatus.Enabled) != 0)
				status |= vsCommandStatus.vsCommandStatusEnabled;
			if ((commandStatus & CommandStatus.Checked) != 0)
				status |= vsCommandStatus.vsCommandStatusLatched;
			if ((commandStatus & CommandStatus.Visible) == 0)
				status |= vsCommandStatus.vsCommandStatusInvisible;
			if (neededText != vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
				commandText = m_PromptCommand.Caption;
		}

		/// <summary>
		/// Only the default execution runs the command; the other options are left to the shell.
		/// </summary>
		public bool Execute(vsCommandExecOption executeOption, object variantIn)
		{
			if (executeOption != vsCommandExecOption.vsCommandExecOptionDoDefault)
				return false;
			if (m_ErrorHandler != null)
				m_ErrorHandler(delegate { m_PromptCommand.Execute(variantIn); });
			else
				m_PromptCommand.Execute(variantIn);
			return true;
		}
	}
}
