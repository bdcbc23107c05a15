using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using JetBrains.Annotations;
using ZalriLio.Shared.Utils;
using ZalriLio.Shared.Utils.Logging;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Commands
{
	/// <summary>
	/// Implements the specific parts of the add-in support provided by Microsoft, and allows easy interop between SQL Prompt command and VS.
	/// </summary>
	/// <remarks>
	///     <para>Controls the creation and handling of the DTE (Add-In) commands that we use for hooking into Visual Studio.</para>
	///     <para>
	///         For each command that we want to create, we also need to create an associated DTE command. NB commands might
	///         appear as buttons, menu items, or keyboard shortcuts and note that they are namespaced by Add-In =&gt;
	///         "Zalrilio.SQLPrompt.vsmso." for our Shell based install.
	///     </para>
	///     <para>
	///         Since there are commands shared by more than one add-in or plug-in we need to be careful that the names we give
	///         our commands don't match with someone elses command in VS(DTE).
	///     </para>
	/// </remarks>
	public class VsCommandController : IDTCommandTarget, IVSCommandSource, ICommandRegistrar
	{
		/// <summary>
		/// Wraps every command handler run through VSCommand, so a failing handler is reported
		/// through it rather than escaping into the IDE.
		/// </summary>
		private readonly Action<Action> m_ErrorHandler;
		private readonly Func<Type, ILog> m_GetLog;
		private readonly ILog m_Log;
		/// <summary>
		/// Keyed by the bare command name without the prefix; lookups pass through
		/// ToInternalCommandName so both the bare and the prefixed form find the same entry.
		/// </summary>
		private readonly Dictionary<string, VSCommand> m_VsCommands = new Dictionary<string, VSCommand>();
		private readonly string m_Prefix;
		private Commands2 m_DteCommands;
		private AddIn m_Addin;

		/// <summary>
		/// Constructs a new VS Command Controller.
		/// </summary>
		/// <param name="progID">The progID that this addin is to be registered with</param>
		/// <param name="errorHandler">Error handler to use when executing command handlers</param>
		/// <param name="getLog">Logging method, obtain loggers for specific types via this</param>
		/// <exception cref="ArgumentNullException"></exception>
		public VsCommandController([NotNull] string progID, Action<Action> errorHandler, Func<Type, ILog> getLog)
		{
			if (progID == null)
				throw new ArgumentNullException("progID");
			// The trailing dot makes the IDE name "<progID>.<command>", so stripping the prefix
			// never leaves a leading dot.
			m_Prefix = progID + ".";
			m_ErrorHandler = errorHandler;
			m_GetLog = getLog;
			// getLog is called here without a null check, so a null logging method fails at
			// construction.
			m_Log = getLog(GetType());
			m_Log.DebugFormat("VsCommandController managing commands with prefix {0}", m_Prefix);
		}

		public VsCommandController(ProgIdAttribute progId, Action<Action> errorHandler, Func<Type, ILog> getLog)
			: this(progId.Value, errorHandler, getLog)
		{
		}

		/// <summary>
		/// Gets the command prefix, i.e. progID of the addin, e.g. ZalriLio.SQLPrompt.vsaddin.
		/// </summary>
		public string Prefix
		{
			get { return m_Prefix; }
		}

		/// <summary>
		/// Returns true if the commandName is a registered command
		/// </summary>
		public bool IsRegisteredCommand(string commandName)
		{
			return !string.IsNullOrEmpty(commandName) && m_VsCommands.ContainsKey(ToInternalCommandName(commandName));
		}

		/// <summary>
		/// Ensures that DTE commands exist for all our registered commands, so that they can be customised in Tools > Options,
		/// but does not change their bindings.
		/// This is useful when we need to open options, our command page, immediately, and want the commands
		/// to be available at that point.
		/// </summary>
		public void RegisterGlobalCommands()
		{
			// With the default CreateIfNotPresent, this creates missing DTE commands and keeps the
			// bindings of existing ones.
			foreach (var commandName in m_VsCommands.Keys)
				GetDteCommand(commandName);
		}

		/// <summary>
		/// Attempts to find or create a DTE Command for the specified command.
		/// </summary>
		/// <param name="commandName">The name of the prompt command that you want a DTE for</param>
		/// <param name="createMode">Should the DTE command be created</param>
		/// <returns>If createMode is CreateIfNotPresent or AlwaysRecreate then the DTE command will never be null, otherwise (NoCreate) it may be null</returns>
		/// <exception cref="ArgumentException"></exception>
		[CanBeNull]
		public Command GetDteCommand([NotNull] string commandName, CreateMode createMode = CreateMode.CreateIfNotPresent)
		{
			var ourCommand = GetCommandHandler(commandName);
			if (ourCommand == null)
				throw new ArgumentException(string.Format("Command name '{0}' is not a registered command", commandName), "commandName");
			// A cached DTE command is reused unless a recreate is asked for; with NoCreate and no
			// cache the lookup still runs but creates nothing.
			if (createMode == CreateMode.AlwaysRecreate || ourCommand.DteCommand == null)
				ourCommand.DteCommand = GetOrCreateDteCommand(ourCommand.PromptCommand, createMode);
			return ourCommand.DteCommand;
		}

		/// <summary>
		/// Registers a list of commands with the specified traits
		/// </summary>
		/// <param name="commands"></param>
		public void RegisterCommands([NotNull] IEnumerable<ICommand> commands)
		{
			foreach (var command in commands)
			{
				RegisterCommand(command);
			}
		}

		public void RegisterCommand([NotNull] ICommand command)
		{
			// Keyed by command.Name as given, so a duplicate name throws from Dictionary.Add, and
			// a name that already carries the prefix would be stored with it.
			m_VsCommands.Add(command.Name, new VSCommand(command, m_ErrorHandler));
		}

		public ICommand UnregisterCommand(string commandName)
		{
			var command = GetCommandHandler(commandName);
			if (command == null)
				return null;

			// The entry is removed before the DTE delete, so a failed delete still leaves the
			// command unregistered; the failure is only logged.
			m_VsCommands.Remove(ToInternalCommandName(commandName));
			if (command.DteCommand != null)
			{
				try
				{
					command.DteCommand.Delete();
				}
				catch (Exception e)
				{
					m_Log.Error(string.Format("Error occurred while deleting command {0}", commandName), e);
				}
			}

			return command.PromptCommand;
		}

		/// <summary>
		/// Attempts to execute a command programatically.
		/// </summary>
		/// <param name="commandName">The name of the command to execute</param>
		/// <returns>True if the command was available and has been raised; otherwise false</returns>
		public bool ExecuteCommand(string commandName)
		{
			var dteCommand = GetDteCommand(commandName);
			// m_DteCommands is used here without CheckInitialized, so this relies on GetDteCommand
			// having checked it when the command was first created.
			if (dteCommand != null && dteCommand.IsAvailable)
			{
				object ignored1 = null, ignored2 = null;
				m_DteCommands.Raise(dteCommand.Guid, dteCommand.ID, ref ignored1, ref ignored2);
				return true;
			}
			return false;
		}

		private VSCommand GetCommandHandler(string commandName)
		{
			VSCommand command = null;
			if (!string.IsNullOrEmpty(commandName))
			{
				m_VsCommands.TryGetValue(ToInternalCommandName(commandName), out command);
			}
			return command;
		}

		/// <summary>
		/// The bindings manager is responsible for manipulating VS command bindings.
		/// This is only available after the VSCommandController is initialised.
		/// </summary>
		[CanBeNull]
		public Bindings BindingManager { get; private set; }

		#region ISetupCommands

		public void Initialize([NotNull] Commands2 commands, [NotNull] AddIn addin)
		{
			m_DteCommands = commands;
			m_Addin = addin;

			BindingManager = new Bindings(m_DteCommands, m_GetLog);
		}

		/// <summary>
		/// Releases the DTE objects and forgets all registered commands.
		/// </summary>
		public void Clear()
		{
			BindingManager = null;
			m_Addin = null;
			m_DteCommands = null;
			m_VsCommands.Clear();
		}

		#endregion

		private void CheckInitialized()
		{
			if (m_DteCommands == null || m_Addin == null)
				throw new InvalidStateException("VsCommandController must be initialized before using any DTE/Addin operations");
		}

		/// <summary>
		/// Only the exact case-sensitive prefix is stripped; any other name is returned unchanged.
		/// </summary>
		private string ToInternalCommandName(string dteCommandName)
		{
			return dteCommandName.StartsWith(m_Prefix) ? dteCommandName.Substring(m_Prefix.Length) : dteCommandName;
		}

		private string ExternalCommandName([NotNull] ICommand forPromptCommand)
		{
			return m_Prefix + forPromptCommand.Name;
		}

		#region IDTCommandTarget

		void IDTCommandTarget.QueryStatus(
			string CmdName,
			vsCommandStatusTextWanted NeededText,
			ref vsCommandStatus StatusOption,
			ref object CommandText
		)
		{
			var command = GetCommandHandler(CmdName);
			if (command != null)
			{
				command.QueryStatus(NeededText, ref StatusOption, ref CommandText);
				return;
			}

			// Unknown commands are reported as unsupported only when no text is wanted, so the
			// status is left alone for other add-ins' commands on text queries.
			if (NeededText == vsCommandStatusTextWanted.vsCommandStatusTextWantedNone)
				StatusOption = vsCommandStatus.vsCommandStatusUnsupported;
		}

		void IDTCommandTarget.Exec(
			string CmdName,
			vsCommandExecOption ExecuteOption,
			ref object VariantIn,
			ref object VariantOut,
			ref bool Handled
		)
		{
			var command = GetCommandHandler(CmdName);
			// Handled stays false for unknown commands, so the IDE can route them elsewhere.
			Handled = command != null && command.Execute(ExecuteOption, VariantIn);
		}

		#endregion

		public void RecreateRegisteredDteCommands()
		{
			CheckInitialized();
			// Modifying m_VsCommands here would break the enumeration; GetDteCommand only changes
			// the VSCommand values, not the keys.
			foreach (string commandName in m_VsCommands.Keys)
				GetDteCommand(commandName, CreateMode.AlwaysRecreate);
		}

		/// <summary>
		/// Deletes the DTE commands with the specified prefixes which are no longer registered.
		/// </summary>
		/// <param name="withPrefixes">The command name prefixes used to select the DTE commands to delete.</param>
		public void DeleteUnusedDteCommands(params string[] withPrefixes)
		{
			CheckInitialized();
			// Each name is read once into the anonymous object so both filters use the same value
			// without repeated COM calls.
			var unusedCommands = m_DteCommands
				.Cast<Command>()
				.Select(command => new { command, commandName = command.Name })
				.Where(b => !IsRegisteredCommand(b.commandName))
				.Where(b => withPrefixes.Any(prefix => b.commandName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
				.Select(b => b.command);
			// The list is taken first because deleting while enumerating the live DTE collection
			// could change it mid-loop.
			foreach (var command in unusedCommands.ToList())
				try
				{
					command.Delete();
				}
				catch (Exception e)
				{
					m_Log.Warn("Failed to delete unused command", e);
				}
		}

		private Command GetOrCreateDteCommand(ICommand forPromptCommand, CreateMode createMode)
		{
			CheckInitialized();
			// 1. Try to find existing DTE command
			Command dteCommand = null;
			object[] existingBindings = null;

			m_Log.DebugFormat("GetOrCreateDteCommand - {0} command {1}", createMode, forPromptCommand);

			try
			{
				// Item throws when the name is unknown; the catch below treats that as "not found"
				// and carries on with dteCommand null.
				dteCommand = m_DteCommands.Item(ExternalCommandName(forPromptCommand));

				if (dteCommand != null)
				{
					switch (createMode)
					{
						case CreateMode.AlwaysRecreate:
							// Deleting first lets CreateCommand add the name again; no existing
							// bindings are kept, so UpdateBindings gets null.
							dteCommand.Delete();
							dteCommand = null;
							m_Log.Debug("Deleted existing command because createMode is AlwaysRecreate");
							break;
						default:
							// Bindings are captured so UpdateBindings can keep the user's
							// customisations rather than reset them to defaults.
							existingBindings = dteCommand.Bindings as object[];
							m_Log.DebugFormat(
								"DTE command already exists for {0} with bindings ({1})",
								forPromptCommand,
								existingBindings != null ? string.Join("|", Bindings.GetBindingStrings(dteCommand).ToArray()) : "<null>"
							);
							break;
					}
				}
			}
			catch (Exception e)
			{
				m_Log.Debug(string.Format("Existing DTE command not found for prompt command {0}", forPromptCommand), e);
			}

			if (createMode != CreateMode.DoNotCreate && dteCommand == null)
			{
				// 2. Either the DTE command doesn't exist or we want to recreate it
				dteCommand = CreateCommand(forPromptCommand);
			}

			if (dteCommand != null)
			{
				// 3. If we have a DTE command then update its bindings
				dteCommand = BindingManager.UpdateBindings(
					dteCommand,
					existingBindings,
					forPromptCommand.DefaultBindings,
					createMode == CreateMode.AlwaysRecreate
				);
			}

			return dteCommand;
		}

		private Command CreateCommand(ICommand ourCommand)
		{
			CheckInitialized();
			Command dteCommand = null;

			m_Log.DebugFormat("Creating DTE command for prompt command {0}", ourCommand);
			string commandName = ourCommand.Name;

			// First we attempt to create the command with the preferred optional image
			if (ourCommand.HasImage)
			{
				try
				{
					object[] contextUIGuids = null;
					dteCommand = m_DteCommands.AddNamedCommand2(
						m_Addin,
						commandName,
						ourCommand.Caption,
						ourCommand.Tooltip,
						false,
						ourCommand.Image,
						ref contextUIGuids,
						(int) (vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled),
						(int) vsCommandStyle.vsCommandStylePictAndText,
						vsCommandControlType.vsCommandControlTypeButton
					);
				}
				catch (Exception e)
				{
					m_Log.Warn(string.Format("Unable to create command '{0}' with image '{1}'", commandName, ourCommand.Image), e);
				}
			}

			// Attempt to create without image
			if (dteCommand == null)
			{
				try
				{
					object[] contextState = null;
					dteCommand = m_DteCommands.AddNamedCommand2(
						m_Addin,
						commandName,
						ourCommand.Caption,
						ourCommand.Tooltip,
						true,
						Missing.Value,
						ref contextState,
						(int) (vsCommandStatus.vsCommandStatusSupported | vsCommandStatus.vsCommandStatusEnabled),
						(int) vsCommandStyle.vsCommandStylePictAndText,
						vsCommandControlType.vsCommandControlTypeButton
					);
				}
				catch (Exception e)
				{
					m_Log.Error("Failed to create command for " + ourCommand, e);
					// The command cannot exist without this call succeeding, so the exception is
					// passed on to the caller.
					throw;
				}
			}

			return dteCommand;
		}
	}
}
