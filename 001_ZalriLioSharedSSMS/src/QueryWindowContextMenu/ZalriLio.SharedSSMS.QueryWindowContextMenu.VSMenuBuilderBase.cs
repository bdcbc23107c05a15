/*
 * Inserts commands, separators and submenus into a Visual Studio command bar through a fluent
 * builder that keeps a cursor for where the next control goes. Into must be called first: it
 * resets the state and pushes the root bar, and every later call works on the bar at the top of
 * the ancestor stack. Each insert moves the cursor just past the new control. BeginSubmenu pushes
 * the new popup's bar, and EndSubmenu pops back to the position after that popup. Controls added
 * while only the root is on the stack are remembered so DeleteTopLevelControls can remove them
 * later.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using JetBrains.Annotations;
using Microsoft.VisualStudio.CommandBars;
using ZalriLio.Shared.Utils.Logging;
using ZalriLio.SharedSSMS.Commands;

namespace ZalriLio.SharedSSMS.QueryWindowContextMenu {
	/// <summary>
	/// Base class to provide a subset of the functionality of the SQL Prompt
	/// build context menu support for use in the query window.
	///
	/// The context menu built via these classes is static, based on known, fixed
	/// commands.
	/// </summary>
	public class VSMenuBuilderBase : IMenuBuilder {
		/// <summary>
		/// The bottom entry is the root bar from Into. Each entry records the parent cursor at the
		/// moment its submenu was pushed, and PopSubmenu restores the position just after that
		/// point.
		/// </summary>
		readonly Stack<AncestorStackValue> m_Ancestors = new Stack<AncestorStackValue>();
		readonly ILog m_Log;
		readonly EnvDTE80.Commands2 m_Commands;
		readonly IVSCommandSource m_CommandSource;
		/// <summary>
		/// Into does not clear this set, so controls from several Into calls accumulate until
		/// DeleteTopLevelControls runs.
		/// </summary>
		readonly HashSet<CommandBarControl> m_TopLevelControls = new HashSet<CommandBarControl>();
		/// <summary>
		/// A 1-based position in CurrentContainer, where Count + 1 means append.
		/// </summary>
		int m_InsertAt;
		/// <summary>
		/// Set by AddSeparator and consumed by the next non-null CurrentControl assignment; any
		/// cursor move through InsertAt discards it.
		/// </summary>
		bool m_SeparatorBeforeNext;
		CommandBarControl m_CurrentControl;

		public VSMenuBuilderBase(EnvDTE80.Commands2 commands, IVSCommandSource commandSource, Func<Type, ILog> getLog) {
			m_Commands = commands;
			m_CommandSource = commandSource;
			m_Log = getLog(GetType());
		}

		protected struct AncestorStackValue {
			public CommandBar Container { get; set; }
			public int InsertPoint { get; set; }
		}

		CommandBar CurrentContainer { get { return m_Ancestors.Peek().Container; } }

		CommandBarControl CurrentControl {
			get { return m_CurrentControl; }
			set {
				m_CurrentControl = value;
				if (AtTopLevel && m_CurrentControl != null)
					m_TopLevelControls.Add(m_CurrentControl);
				// The pending separator becomes BeginGroup on the next control, which draws the
				// dividing line above that control.
				if (m_CurrentControl != null && m_SeparatorBeforeNext) {
					m_CurrentControl.BeginGroup = true;
					m_SeparatorBeforeNext = false;
				}
			}
		}

		bool AtTopLevel { get { return m_Ancestors.Count == 1; } }

		int InsertAt {
			get { return m_InsertAt; }
			set {
				// Clamped to the range 1 to Count + 1. For example, with 4 controls, Before(0)
				// gives 1 and After(9) gives 5. Because this also drops a pending separator,
				// AddSeparator must follow the last cursor move and come right before the insert.
				m_InsertAt = Math.Max(1, Math.Min(value, CurrentContainer.Controls.Count + 1));
				m_SeparatorBeforeNext = false;
			}
		}

		public IMenuBuilder Into([NotNull] CommandBar rootCommandBar) {
			if (rootCommandBar == null) throw new ArgumentNullException("rootCommandBar");
			m_Ancestors.Clear();
			CurrentControl = null;
			// Reset so that the root entry records insert point 0; PushSubmenu then moves the
			// cursor to the end of the root bar.
			m_InsertAt = 0;
			return PushSubmenu(rootCommandBar);
		}

		/// <summary>
		/// Each failed delete is logged and the loop continues. The set is cleared even if
		/// enumeration throws, so a control that failed to delete is not tried again.
		/// </summary>
		public void DeleteTopLevelControls() { 
      try {
				foreach (var control in m_TopLevelControls)
				{
					try 
					{ 
						control.Delete();
					} 
					catch (Exception ex)
					{
						m_Log.Warn("Failed to delete top-level control", ex);
					}
				}
			} finally {
				m_TopLevelControls.Clear();
			}
		}

    public IMenuBuilder AddCommand(string commandName)
    {
      return AddCommand(commandName, null);
    }

    public IMenuBuilder AddCommand(string commandName, Image image)
    {
      // A missing command is created on demand. If the result is still null, the failure is logged
      // and the builder is returned with the cursor unchanged.
      var command = m_CommandSource.GetDteCommand(commandName,
        CreateMode.CreateIfNotPresent);

      if (command != null) {
        // Add returns a dynamic-typed value
        CurrentControl =
          command.AddControl(CurrentContainer, InsertAt) as
            CommandBarControl;
        // The image is applied only when the new control is a button; other control kinds ignore
        // it.
        var button = CurrentControl as CommandBarButton;
        if (button != null && image != null)
          IconUtils.SetControlPicture(button, image);
        // Moves the cursor past the control just inserted, so consecutive AddCommand calls appear
        // in call order.
        return After(InsertAt);
      } else {
        m_Log.Error("Failed to get/create DTE command for command name " + commandName);
        return this;
      }
    }

		public IMenuBuilder BeginSubmenu(string caption, string name) {
			// The popup is inserted at the cursor, and its bar is named with the command source
			// prefix so that IndexOfCommand can later find it by the bare name.
			CurrentControl = CurrentContainer.Controls.Add(MsoControlType.msoControlPopup, Type.Missing, Type.Missing, InsertAt);
			var submenu = ((CommandBarPopup)CurrentControl).CommandBar;
			submenu.Name = m_CommandSource.Prefix + name;
			CurrentControl.Caption = caption;
			// When we pop out later, we refer to the submenu by index
			return PushSubmenu(submenu);
		}

		public IMenuBuilder EndSubmenu() {
			if (AtTopLevel) throw new InvalidOperationException("Not within a submenu");
			return PopSubmenu();
		}

		public IMenuBuilder AddSeparator() {
			// We actually add it to the menu on the next insert,
			// since BeginGroup refers to the item after the separator
			m_SeparatorBeforeNext = true;
			return this;
		}

		public IMenuBuilder WithSeparatorBefore() {
			// Marks the most recently added control. Right after Into or EndSubmenu,
			// CurrentControl is null, so calling this then throws NullReferenceException.
			CurrentControl.BeginGroup = true;
			return this;
		}

		public IMenuBuilder BuildUsing([CanBeNull] MenuBuildDirector buildWith) {
			if (buildWith == null)
				return this;
			return buildWith(this);
		}

		public IMenuBuilder Before(int position) {
			InsertAt = position;
			return this;
		}

		public IMenuBuilder After(int position) {
			return Before(position + 1);
		}

		/// <summary>
		/// The fallback depends on direction: an unknown command sends Before to the start of the
		/// bar and After to the end.
		/// </summary>
		public IMenuBuilder Before(string commandName) {
			var index = IndexOfCommand(CurrentContainer.Controls, commandName);
			if (index >= 0) {
				return Before(index);
			} else {
				return AtStart();
			}
		}

		public IMenuBuilder After(string commandName) {
			var index = IndexOfCommand(CurrentContainer.Controls, commandName);
			if (index >= 0) {
				return After(index);
			} else {
				return AtEnd();
			}
		}

		public IMenuBuilder AtStart() {
			return Before(1);
		}

		public IMenuBuilder AtEnd() {
			return After(CurrentContainer.Controls.Count);
		}

		protected IMenuBuilder PushSubmenu(CommandBar submenu) {
			// Records the parent's cursor before switching containers; AtEnd then clamps against
			// the new submenu's own control count.
			m_Ancestors.Push(new AncestorStackValue { Container = submenu, InsertPoint = InsertAt });
			return AtEnd();
		}

		protected IMenuBuilder PopSubmenu() {
			var ancestor = m_Ancestors.Pop();
			CurrentControl = null;
			return After(ancestor.InsertPoint);
		}

		/// <summary>
		/// Finds the index of the control containing the given command
		/// in the specified controls.
		///
		/// If there is no such control, -1 is returned.
		/// </summary>
		public int IndexOfCommand(CommandBarControls controls, string commandName) {
			// Popups are matched by their bar name and other controls by the name of the DTE
			// command behind them. A leading prefix is stripped without regard to case before the
			// case-insensitive compare. For example, with prefix "Ab." a control named "ab.Format"
			// matches "Format", and the first match wins.
			foreach (CommandBarControl control in controls) {
				string controlCommandName;
				if (control.Type == MsoControlType.msoControlPopup) {
					controlCommandName = ((CommandBarPopup)control).CommandBar.Name;
				} else {
					TryGetControlCommandName(m_Commands, control, out controlCommandName);
				}

				if (controlCommandName != null) {
					if (controlCommandName.StartsWith(m_CommandSource.Prefix, StringComparison.OrdinalIgnoreCase))
						controlCommandName = controlCommandName.Substring(m_CommandSource.Prefix.Length);
					if (StringComparer.OrdinalIgnoreCase.Equals(commandName, controlCommandName))
						return control.Index;
				}
			}
			return -1;
		}

		public bool TryGetControlCommandName(EnvDTE80.Commands2 commands, CommandBarControl control, out string commandName) {
			// Try to find the associated command
			try {
				string guid;
				int id;
				// Any exception during the lookup is logged and reported as false with a null
				// name, so IndexOfCommand simply skips that control.
				commands.CommandInfo(control, out guid, out id);
				var command = commands.Item(guid, id);
				if (command != null && command.Name != null) {
					commandName = command.Name;
					return true;
				}
			} catch (Exception ex) {
				m_Log.Warn(String.Format("Exception fetching Command for {0}", control.Caption), ex);
			}
			commandName = null;
			return false;
		}
	}
}
