/*
 * Builds menus with CommandBarBuilder, MenuBuilderFactory and ContextMenuBuilder, then reads the
 * shell's command bars to check captions, order, grouping and toolbar placement. The constructor
 * registers TestCommands A to D with one controller and initializes it against the Studio's
 * Commands2 and add-in, so every builder can add a command by name alone. Captions joins a bar's
 * control captions with spaces, which turns order checks into one string comparison. Bars and Bar
 * read the DTE's CommandBars collection, listing every bar or taking one by name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.Shared.Utils.Logging;
using ZalriLio.SharedSSMS.Commands;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Tests
{
	public class MenuBuilderTests
	{
		private const string c_ProgID = "ZalriLio.Test.Addin";
		private readonly Studio m_Studio = new Studio();
		private readonly DTE2 m_Dte;
		private readonly VsCommandController m_Controller = new VsCommandController(c_ProgID, null, GetLog);

		public MenuBuilderTests()
		{
			m_Dte = m_Studio.Dte;
			// Commands are registered before Initialize, as the builders look them up in the
			// controller by name.
			m_Controller.RegisterCommands(new[] { "A", "B", "C", "D" }.Select(name => new TestCommand(name)));
			m_Controller.Initialize((Commands2) m_Dte.Commands, m_Studio.AddIn(c_ProgID, m_Controller));
		}

		[Fact]
		public void Builders_PutCommandsIntoTheMainMenuTheToolsMenuAndTheToolbar()
		{
			// BeginSubmenu opens a popup that takes B until EndSubmenu; C then returns to the top
			// level after the popup.
			CommandBarBuilder.MainMenuBuilder(m_Dte, m_Controller, GetLog)
				.AddCommand("A").BeginSubmenu("More", "More").AddCommand("B").EndSubmenu().AddCommand("C");
			new MenuBuilderFactory(m_Dte, m_Controller).ToolsMenuBuilder().AddCommand("D");
			CommandBarBuilder.ZalriLioToolbarBuilder(m_Dte, m_Controller, GetLog).AddCommand("A", new Bitmap(16, 16));

			Assert.Equal("A More C", Captions(Bar("MenuBar")));
			// The popup is the second top-level control, after A.
			var more = (CommandBarPopup) Controls(Bar("MenuBar"))[1];
			// The submenu's bar is named with the prog ID, ".", and the submenu name.
			Assert.Equal(c_ProgID + ".More", more.CommandBar.Name);
			Assert.Equal("B", Captions(more.CommandBar));
			Assert.Equal("D", Captions(Bar("Tools")));
			// The Bitmap passed to AddCommand becomes the button's Picture.
			Assert.NotNull(((CommandBarButton) Controls(Bar("ZalriLio"))[0]).Picture);
		}

		[Fact]
		public void ZalriLioToolbar_IsMadeOnceVisibleOnRow2_AndItsVisibilityCanBeSet()
		{
			var factory = new MenuBuilderFactory(m_Dte, m_Controller);
			factory.ZalriLioToolbarBuilder().AddCommand("A");
			// The second builder reuses the toolbar made by the first, so there is exactly one
			// bar, holding A then B.
			factory.ZalriLioToolbarBuilder().AddCommand("B");

			var toolbar = Assert.Single(Bars(), bar => bar.Name == "ZalriLio");
			Assert.Equal("A B", Captions(toolbar));
			Assert.Equal(2, toolbar.RowIndex);
			Assert.True(factory.ZalriLioToolbarVisibility);
			// The visibility property writes through to the toolbar's Visible.
			factory.ZalriLioToolbarVisibility = false;
			Assert.False(toolbar.Visible);
		}

		[Theory]
		[InlineData("Before", 0, "D A B C")]
		[InlineData("After", 9, "A B C D")]
		[InlineData("Before", "B", "A D B C")]
		[InlineData("After", "B", "A B D C")]
		[InlineData("Before", "Unknown", "D A B C")]
		[InlineData("After", "Unknown", "A B C D")]
		public void InsertPositions_AreClampedAndUnknownNamesFallBackToTheStartOrEnd(string where, object at, string expected)
		{
			// A fresh builder is then used so positions refer to controls already on the Tools
			// bar.
			ToolsMenuBuilder().AddCommand("A").AddCommand("B").AddCommand("C");
			IMenuBuilder builder = ToolsMenuBuilder();

			// InlineData passes the position as either an int index or a string caption.
			if (at is int)
				builder = where == "Before" ? builder.Before((int) at) : builder.After((int) at);
			else
				builder = where == "Before" ? builder.Before((string) at) : builder.After((string) at);
			builder.AddCommand("D");

			Assert.Equal(expected, Captions(Bar("Tools")));
		}

		[Fact]
		public void Separators_BeginTheGroupOfTheNextControl_OrOfTheLastOneWithSeparatorBefore()
		{
			// AddSeparator marks the next control, B, while WithSeparatorBefore marks the control
			// just added, C; A keeps BeginGroup false.
			ToolsMenuBuilder().AddCommand("A").AddSeparator().AddCommand("B").AddCommand("C").WithSeparatorBefore();

			Assert.Equal(new[] { false, true, true }, Controls(Bar("Tools")).Select(control => control.BeginGroup));
		}

		[Fact]
		public void ContextMenuBuilder_AddsTheCommandsToEveryEditorContextMenu()
		{
			// Adds a second bar with a name the shell already has, so two bars share it.
			m_Studio.CommandBars.Add("SQL Files Editor Context", MsoBarPosition.msoBarPopup, null, true);

			new ContextMenuBuilder(m_Dte, m_Controller, GetLog).AddCommand("A").AddCommand("B");

			var menus = Bars().Where(bar => bar.Name == "SQL Files Editor Context");
			// Both same-named bars get A and B, so the builder adds to every bar with that name.
			Assert.Equal(new[] { "A B", "A B" }, menus.Select(Captions));
		}

		[Fact]
		public void DeleteTopLevelControls_RemovesWhatTheBuilderAdded()
		{
			ToolsMenuBuilder().AddCommand("A");
			var builder = ToolsMenuBuilder();
			builder.AddCommand("B").BeginSubmenu("More", "More").AddCommand("C").EndSubmenu();

			// Removes B and the More popup, with C inside it, but leaves A because another builder
			// added it.
			builder.DeleteTopLevelControls();

			Assert.Equal("A", Captions(Bar("Tools")));
		}

		private CommandBarBuilder ToolsMenuBuilder()
		{
			return CommandBarBuilder.ToolsMenuBuilder(m_Dte, m_Controller, GetLog);
		}

		private IEnumerable<CommandBar> Bars()
		{
			return ((CommandBars) m_Dte.CommandBars).Cast<CommandBar>();
		}

		private CommandBar Bar(string name)
		{
			return ((CommandBars) m_Dte.CommandBars)[name];
		}

		private static List<CommandBarControl> Controls(CommandBar bar)
		{
			return bar.Controls.Cast<CommandBarControl>().ToList();
		}

		private static string Captions(CommandBar bar)
		{
			return string.Join(" ", Controls(bar).Select(control => control.Caption));
		}

		private static ILog GetLog(Type type)
		{
			return new NullLogger();
		}
	}
}
