/*
 * Tests VsCommandController against a Studio shell object, reading back the DTE commands it
 * creates. The Controller helper registers ICommand objects, then initializes the controller with
 * the shell's Commands2 collection and an add-in for the prog ID, so DTE work is possible.
 * DteCommand looks a command up by its full name (prog ID, ".", command name) and unwraps the
 * interop proxy to inspect its button text, tooltip, bindings and bitmap. xUnit builds a new
 * instance per test, so each test starts with a fresh Studio and an empty m_Errors. Controllers
 * made within one test share that Studio's command set, so a later controller sees what an earlier
 * one left.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EnvDTE;
using EnvDTE80;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.Shared.Utils;
using ZalriLio.Shared.Utils.Logging;
using ZalriLio.SharedSSMS.Commands;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Tests
{
	public class CommandTests
	{
		/// <summary>
		/// Prefix of every DTE command name these tests create; the lower-case prefix passed to
		/// DeleteUnusedDteCommands below still matches it.
		/// </summary>
		private const string c_ProgID = "ZalriLio.Test.Addin";
		private readonly Studio m_Studio = new Studio();
		/// <summary>
		/// Filled by HandleError, which every controller here gets as its error handler, so command
		/// failures are recorded instead of thrown.
		/// </summary>
		private readonly List<Exception> m_Errors = new List<Exception>();

		[Fact]
		public void RegisterGlobalCommands_CreatesADteCommandForEachCommand()
		{
			// "Plain" has a key binding and no image; "Pictured" has HasImage set with image 42
			// and no binding, so each half of the DTE command setup is seen on its own.
			Controller(c_ProgID, new TestCommand("Plain", "Global::Ctrl+Shift+P"), new TestCommand("Pictured") { HasImage = true, Image = 42 })
				.RegisterGlobalCommands();

			var plain = DteCommand(c_ProgID + ".Plain");
			Assert.Equal("Plain", plain.ButtonText);
			Assert.Equal("Plain tooltip", plain.Tooltip);
			Assert.Equal(new object[] { "Global::Ctrl+Shift+P" }, plain.Bindings);
			// Without HasImage the bitmap argument is Missing.Value, the COM placeholder for an
			// omitted optional argument, not null or zero.
			Assert.Equal(Missing.Value, plain.Bitmap);
			Assert.Equal(42, DteCommand(c_ProgID + ".Pictured").Bitmap);
		}

		[Theory]
		[InlineData("Global::Ctrl+K")]
		[InlineData("")]
		public void GetDteCommand_KeepsBindingsThatAUserChanged_RecreateRegisteredDteCommandsPutsTheDefaultsBack(string userBinding)
		{
			var command = new TestCommand("Run", "Global::Ctrl+R");
			Controller(c_ProgID, command).RegisterGlobalCommands();
			// The empty case stands for a user who removed every binding: an empty array, not an
			// array holding one empty string.
			var userBindings = userBinding.Length == 0 ? new object[0] : new object[] { userBinding };
			DteCommand(c_ProgID + ".Run").Bindings = userBindings;

			// The add-in starts again and finds its command in the shell.
			var controller = Controller(c_ProgID, command);
			// The second controller finds the existing DTE command and keeps the user's bindings
			// rather than restoring "Global::Ctrl+R".
			Assert.Equal(userBindings, controller.GetDteCommand("Run").Bindings);

			// Rebuilding the command drops the user's choice, so the ICommand's default binding
			// comes back.
			controller.RecreateRegisteredDteCommands();
			Assert.Equal(new object[] { "Global::Ctrl+R" }, DteCommand(c_ProgID + ".Run").Bindings);
		}

		[Theory]
		[InlineData(CommandStatus.Visible | CommandStatus.Enabled, vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled)]
		[InlineData(CommandStatus.Visible | CommandStatus.Enabled | CommandStatus.Checked, vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled | vsCommandStatus.vsCommandStatusLatched)]
		[InlineData(CommandStatus.Visible, vsCommandStatus.vsCommandStatusSupported)]
		[InlineData(CommandStatus.None, vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusInvisible)]
		public void QueryStatus_GivesTheShellTheCommandsStatus(CommandStatus status, vsCommandStatus expected)
		{
			IDTCommandTarget controller = Controller(c_ProgID, new TestCommand("Run") { Status = status });
			// Starts as Unsupported so the assertion proves QueryStatus overwrote the value.
			var shellStatus = vsCommandStatus.vsCommandStatusUnsupported;
			object text = null;

			controller.QueryStatus(c_ProgID + ".Run", vsCommandStatusTextWanted.vsCommandStatusTextWantedNone, ref shellStatus, ref text);

			Assert.Equal(expected, shellStatus);
		}

		[Fact]
		public void ExecuteCommand_RaisesTheCommandThroughTheShell_WhichExecutesItWithTheArgument()
		{
			var command = new TestCommand("Run");
			var controller = Controller(c_ProgID, command);

			// A direct call runs the command once and reports true.
			Assert.True(controller.ExecuteCommand("Run"));
			Assert.Equal(1, command.Executed);

			var dteCommand = controller.GetDteCommand("Run");
			object argument = "argument", result = null;
			// Raising by Guid and ID goes through the shell back to the controller, which runs the
			// command a second time and passes the argument on as its parameter.
			Commands.Raise(dteCommand.Guid, dteCommand.ID, ref argument, ref result);
			Assert.Equal(2, command.Executed);
			Assert.Equal("argument", command.Parameter);
		}

		[Fact]
		public void ExecuteCommand_DoesNotRunADisabledCommand()
		{
			// Visible without Enabled counts as disabled, so ExecuteCommand returns false and
			// Executed stays 0.
			var command = new TestCommand("Run") { Status = CommandStatus.Visible };

			Assert.False(Controller(c_ProgID, command).ExecuteCommand("Run"));
			Assert.Equal(0, command.Executed);
		}

		[Fact]
		public void ExecuteCommand_AThrowingCommandGoesToTheErrorHandler()
		{
			var failure = new InvalidOperationException("failed");

			Controller(c_ProgID, new TestCommand("Run") { Throws = failure }).ExecuteCommand("Run");

			// The exception does not escape ExecuteCommand; Assert.Single also proves it was
			// reported exactly once.
			Assert.Same(failure, Assert.Single(m_Errors));
		}

		[Fact]
		public void UnregisterCommand_DeletesItsDteCommand()
		{
			var controller = Controller(c_ProgID, new TestCommand("Run"), new TestCommand("Stay"));
			controller.RegisterGlobalCommands();

			// UnregisterCommand returns the ICommand it removed.
			Assert.Equal("Run", controller.UnregisterCommand("Run").Name);

			Assert.False(controller.IsRegisteredCommand("Run"));
			Assert.Equal(new[] { c_ProgID + ".Stay" }, CommandNames());
		}

		[Fact]
		public void DeleteUnusedDteCommands_DeletesTheUnregisteredCommandsWithThePrefixes()
		{
			Controller(c_ProgID, new TestCommand("Old"), new TestCommand("Run")).RegisterGlobalCommands();
			Controller("Other.Addin", new TestCommand("Old")).RegisterGlobalCommands();

			// Only the third controller's registered names are kept: ProgID.Old is deleted,
			// ProgID.Run stays, and Other.Addin.Old stays because it lies outside the prefix.
			Controller(c_ProgID, new TestCommand("Run")).DeleteUnusedDteCommands("zalrilio.test.");

			Assert.Equal(new[] { "Other.Addin.Old", c_ProgID + ".Run" }, CommandNames());
		}

		[Fact]
		public void DteWorkBeforeInitialize_Throws()
		{
			// No Initialize call, so the controller has no Commands2; registering an ICommand
			// still works but every DTE operation throws InvalidStateException.
			var controller = new VsCommandController(c_ProgID, HandleError, GetLog);
			controller.RegisterCommand(new TestCommand("Run"));

			Assert.Throws<InvalidStateException>(() => controller.RegisterGlobalCommands());
			Assert.Throws<InvalidStateException>(() => controller.RecreateRegisteredDteCommands());
			Assert.Throws<InvalidStateException>(() => controller.DeleteUnusedDteCommands(c_ProgID));
		}

		private Commands2 Commands
		{
			get { return (Commands2) m_Studio.Dte.Commands; }
		}

		private VsCommandController Controller(string progID, params ICommand[] commands)
		{
			var controller = new VsCommandController(progID, HandleError, GetLog);
			// Commands are registered before Initialize, the order every test here relies on.
			controller.RegisterCommands(commands);
			controller.Initialize(Commands, m_Studio.AddIn(progID, controller));
			return controller;
		}

		private StudioCommand DteCommand(string name)
		{
			// Commands.Item hands back an interop proxy; unwrapping it gives the StudioCommand
			// whose properties the tests read.
			return (StudioCommand) InteropProxy.Unwrap(Commands.Item(name));
		}

		private IEnumerable<string> CommandNames()
		{
			// Sorted by name so assertions do not depend on the order the shell keeps.
			return Commands.Cast<Command>().Select(command => command.Name).OrderBy(name => name);
		}

		private void HandleError(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				m_Errors.Add(e);
			}
		}

		private static ILog GetLog(Type type)
		{
			return new NullLogger();
		}
	}
}
