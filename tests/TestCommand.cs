using System;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Tests
{
	/// <summary>
	/// An add-in's command that records what it was executed with, or throws when told to.
	/// </summary>
	public class TestCommand : ICommand
	{
		public TestCommand(string name, params string[] defaultBindings)
		{
			Name = name;
			Caption = name;
			Tooltip = name + " tooltip";
			// Visible and Enabled are combined as flags, so a test can clear either one alone.
			Status = CommandStatus.Visible | CommandStatus.Enabled;
			DefaultBindings = defaultBindings;
		}

		public string Name { get; private set; }
		public CommandStatus Status { get; set; }
		public string Caption { get; private set; }
		public string Tooltip { get; private set; }
		public object Image { get; set; }
		public bool HasImage { get; set; }
		public string[] DefaultBindings { get; private set; }
		public int Executed { get; private set; }
		public object Parameter { get; private set; }
		public Exception Throws { get; set; }

		public void Execute(object parameter)
		{
			// Counts and records before the throw, so a test can see that a failing command did
			// run.
			Executed++;
			Parameter = parameter;
			if (Throws != null)
				throw Throws;
		}
	}
}
