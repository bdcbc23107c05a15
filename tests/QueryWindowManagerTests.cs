using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SqlWorkbench.Shell;
using Xunit;

namespace ZalriLio.SharedSSMS.Tests
{
	/// <summary>
	/// Two query windows open, both augmented with a Banner: SQLQuery1.sql on srv1.Sales, then
	/// Reports.sql on srv2.Reports, which is active.
	/// </summary>
	public class QueryWindowManagerTests : IDisposable
	{
		private readonly Studio m_Studio = StandInHost.Start();
		private readonly Banner m_SalesBanner = new Banner { Text = "Sales" };
		private readonly Banner m_ReportsBanner = new Banner { Text = "Reports" };
		private readonly TextWriter m_ReportsWriter;
		/// <summary>
		/// Captured at creation time because ActiveDocument moves to each newly opened window.
		/// </summary>
		private readonly StudioDocument m_Sales;
		private readonly StudioDocument m_Reports;

		public QueryWindowManagerTests()
		{
			// DeferToSsms lets the shell name this window, so the "Sales.sql" argument does not
			// become its caption.
			QueryWindowManager.CreateNewQueryWindow(m_Studio.Dte, "Data Source=srv1;Initial Catalog=Sales;Integrated Security=true", "Sales.sql", m_SalesBanner, NameGenerationStrategy.DeferToSsms).Write("select 1");
			m_Sales = m_Studio.ActiveDocument;
			var reports = new ConnectionProperties { ServerName = "srv2", DatabaseName = "Reports", UserName = "sa", Password = "secret" };
			// Kept in a field so MarkAsSaved can be handed the same writer that created the
			// window.
			m_ReportsWriter = QueryWindowManager.CreateNewPimpedQueryWindow(m_Studio.Dte, reports, "Reports.sql", m_ReportsBanner, NameGenerationStrategy.Provided);
			m_ReportsWriter.Write("select 2");
			m_Reports = m_Studio.ActiveDocument;
		}

		public void Dispose()
		{
			m_Studio.MainWindow.Form.Dispose();
		}

		/// <summary>
		/// Joins caption, server, DATABASE option, authentication type, user name, password and
		/// editor text with single spaces. Empty user name and password therefore show up as extra
		/// spaces, as in "0   select 1".
		/// </summary>
		private static string Describe(StudioDocument document)
		{
			var connection = document.Connection;
			return String.Join(" ", document.ActiveWindow.Caption, connection.ServerName, connection.AdvancedOptions["DATABASE"], connection.AuthenticationType, connection.UserName, connection.Password, document.Editor.Text);
		}

		[Fact]
		public void CreateNewQueryWindow_FromAConnectionString_AddsTheControlToAConnectedWindow()
		{
			// Integrated security yields authentication type 0 with an empty user name and
			// password, which leaves three spaces before the text.
			Assert.Equal("SQLQuery1.sql srv1 Sales 0   select 1", Describe(m_Sales));
			Assert.Same(m_Sales.ActiveWindow.Form, m_SalesBanner.Parent);
		}

		[Fact]
		public void CreateNewPimpedQueryWindow_AddsTheControlToAConnectedWindow()
		{
			// A user name and password yield authentication type 1. Provided keeps the given name
			// "Reports.sql" as the caption.
			Assert.Equal("Reports.sql srv2 Reports 1 sa secret select 2", Describe(m_Reports));
			Assert.Same(m_Reports.ActiveWindow.Form, m_ReportsBanner.Parent);
		}

		/// <summary>
		/// SSMS numbering continues past the two fixture windows, so deferring gives SQLQuery3.sql,
		/// while SuppressSsms and Provided both keep the given name.
		/// </summary>
		[Theory]
		[InlineData(NameGenerationStrategy.DeferToSsms, "SQLQuery3.sql")]
		[InlineData(NameGenerationStrategy.SuppressSsms, "Audit.sql")]
		[InlineData(NameGenerationStrategy.Provided, "Audit.sql")]
		public void CreateNewQueryWindow_NamesTheWindowByTheStrategy(NameGenerationStrategy strategy, string name)
		{
			// A null control opens a plain connected window with nothing augmented.
			QueryWindowManager.CreateNewQueryWindow(m_Studio.Dte, "Data Source=srv3;Initial Catalog=Audit;User ID=sa", "Audit.sql", null, strategy);

			Assert.Equal(name, m_Studio.ActiveWindow.Caption);
		}

		[Fact]
		public void CreateNewQueryWindow_WithoutAControl_IsNamedBySsms()
		{
			// This overload takes no control and no strategy, and the shell names the window.
			var writer = QueryWindowManager.CreateNewQueryWindow(m_Studio.Dte, new ConnectionProperties { ServerName = "srv3", DatabaseName = "Audit", IntegratedSecurity = true }, "Audit.sql");
			writer.Write("select 3");

			Assert.Equal("SQLQuery3.sql srv3 Audit 0   select 3", Describe(m_Studio.ActiveDocument));
			// The form holds only the editor, which proves no control was added.
			Assert.Equal(new Control[] { m_Studio.ActiveDocument.Editor }, m_Studio.ActiveWindow.Form.Controls.Cast<Control>());
		}

		[Fact]
		public void MarkAsSaved_LeavesOnlyThatWindowWithNoUnsavedChanges()
		{
			QueryWindowManager.MarkAsSaved(m_ReportsWriter);

			// Only the writer's own window is marked saved; Sales stays unsaved.
			Assert.Equal(new[] { false, true }, new[] { m_Sales.Saved, m_Reports.Saved });
		}

		[Fact]
		public void TryFindQueryWindowWithAugmentedControl_ReplacesTheTextOfTheFirstWindowAccepted()
		{
			var seen = new List<string>();
			TextWriter writer;
			// Every Banner passes the predicate, so the callback sees the windows in opening order
			// along with their current text. Returning true on the Reports banner ends the search,
			// and the out writer then replaces that window's text.
			Assert.True(QueryWindowManager.TryFindQueryWindowWithAugmentedControl<Banner>(m_Studio.Dte, banner => true, (banner, text) =>
			{
				seen.Add(banner.Text + ": " + text.ReadToEnd());
				return banner == m_ReportsBanner;
			}, out writer));
			writer.Write("select 3");

			Assert.Equal(new[] { "Sales: select 1", "Reports: select 2" }, seen);
			Assert.Equal(new[] { "select 1", "select 3" }, new[] { m_Sales.Editor.Text, m_Reports.Editor.Text });
		}

		[Fact]
		public void QueryWindowSelected_AndToolWindowSelected_TellWhichKindIsActive()
		{
			Assert.Equal(new[] { true, false }, new[] { QueryWindowManager.QueryWindowSelected(m_Studio.Dte), QueryWindowManager.ToolWindowSelected(m_Studio.Dte) });
			// A Tool-kind window over the main form becomes active, which flips both answers.
			m_Studio.Activate(new StudioWindow(m_Studio.MainWindow.Form) { Kind = "Tool" });
			Assert.Equal(new[] { false, true }, new[] { QueryWindowManager.QueryWindowSelected(m_Studio.Dte), QueryWindowManager.ToolWindowSelected(m_Studio.Dte) });
		}

		[Fact]
		public void TryGetActiveQueryWindowAugmentedControl_GivesTheActiveWindowsControl()
		{
			Banner banner;
			// Reports is active after construction, so Sales is activated explicitly.
			m_Studio.Activate(m_Sales.ActiveWindow);

			Assert.True(QueryWindowManager.TryGetActiveQueryWindowAugmentedControl(m_Studio.Dte, out banner));
			Assert.Same(m_SalesBanner, banner);
		}

		[Fact]
		public void GetActiveQueryWindowContents_ReadsTheActiveWindowsText()
		{
			// No activation is needed because the fixture leaves Reports active.
			Assert.Equal("select 2", QueryWindowManager.GetActiveQueryWindowContents(m_Studio.Dte).ReadToEnd());
		}

		[Fact]
		public void GetActiveQuerySelectedText_IsTheActiveWindowsSelection()
		{
			// In "select 2", index 7 is the "2", so a one-character selection there is just "2".
			m_Reports.Editor.Select(7, 1);

			Assert.Equal("2", QueryWindowManager.GetActiveQuerySelectedText(m_Studio.Dte));
		}

		[Fact]
		public void GetActiveQueryAllText_IsTheActiveWindowsText()
		{
			m_Studio.Activate(m_Sales.ActiveWindow);

			Assert.Equal("select 1", QueryWindowManager.GetActiveQueryAllText(m_Studio.Dte));
		}

		[Fact]
		public void ForEachAugmentedWindow_GivesEachWindowsControlAndDocument()
		{
			var seen = new List<string>();
			// Visits windows in opening order, pairing each Banner with its document.
			QueryWindowManager.ForEachAugmentedWindow<Banner>(m_Studio.Dte, (banner, document) => seen.Add(banner.Text + " " + document.ActiveWindow.Caption));

			Assert.Equal(new[] { "Sales SQLQuery1.sql", "Reports Reports.sql" }, seen);
		}

		[Fact]
		public void UnaugmentWindowIf_RemovesTheControlsThePredicateHoldsFor()
		{
			// The predicate matches only the Sales banner, so the Reports banner keeps its parent.
			QueryWindowManager.UnaugmentWindowIf<Banner>(m_Studio.Dte, banner => banner == m_SalesBanner);

			Assert.Equal(new Control[] { m_Sales.Editor }, m_Sales.ActiveWindow.Form.Controls.Cast<Control>());
			Assert.Same(m_Reports.ActiveWindow.Form, m_ReportsBanner.Parent);
		}

		[Fact]
		public void WithoutAnAugmentedControlOfThatType_NoneIsFound()
		{
			Panel panel;
			TextWriter writer;

			// No window carries a Panel, so lookups by that type find nothing and the out writer
			// stays null.
			Assert.False(QueryWindowManager.TryGetActiveQueryWindowAugmentedControl(m_Studio.Dte, out panel));
			Assert.False(QueryWindowManager.TryFindQueryWindowWithAugmentedControl<Panel>(m_Studio.Dte, p => true, (p, text) => true, out writer));
			Assert.Null(writer);
		}

		[Fact]
		public void WithNoActiveQueryWindow_TheActiveWindowCallsFail()
		{
			Banner banner;
			// With a tool window active, the Try call returns false, while the Get calls throw
			// SsmsIntegrationException.
			m_Studio.Activate(new StudioWindow(m_Studio.MainWindow.Form) { Kind = "Tool" });

			Assert.False(QueryWindowManager.TryGetActiveQueryWindowAugmentedControl(m_Studio.Dte, out banner));
			Assert.Throws<SsmsIntegrationException>(() => QueryWindowManager.GetActiveQueryWindowContents(m_Studio.Dte));
			Assert.Throws<SsmsIntegrationException>(() => QueryWindowManager.GetActiveQuerySelectedText(m_Studio.Dte));
			Assert.Throws<SsmsIntegrationException>(() => QueryWindowManager.GetActiveQueryAllText(m_Studio.Dte));
		}

		/// <summary>
		/// A private Label subclass, so type-based lookups match only the controls this fixture
		/// added.
		/// </summary>
		private class Banner : Label
		{
		}
	}
}
