using System;
using System.Windows.Forms;
using SqlWorkbench.Shell;
using Xunit;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ToolWindowManagerTests : IDisposable
	{
		private readonly Studio m_Studio = new Studio();
		private readonly Control[] m_Controls = { new TextBox(), new TextBox(), new TextBox() };

		public void Dispose()
		{
			foreach (var control in m_Controls)
			{
				// A control never placed in a frame has no form, so there is nothing to dispose.
				if (control.FindForm() != null)
					control.FindForm().Dispose();
			}
			m_Studio.MainWindow.Form.Dispose();
		}

		[Fact]
		public void Create_GivesAShellFrameThatShowsTheControl_ASecondCreateForAShownGuidHasASavedPosition()
		{
			var mainForm = m_Studio.MainWindow.Form;
			// The main form is shown first so frames created after it have a parent that is
			// actually displayed.
			mainForm.Show();
			var guid = Guid.NewGuid();
			bool hasSavedPosition;

			ToolWindowManager.Create(m_Studio.Dte, m_Controls[0], "Tool", guid, false, out hasSavedPosition).Show();
			// A GUID seen for the first time has no saved position.
			Assert.False(hasSavedPosition);
			// The true argument makes this frame an MDI child of the main form, as the later
			// assertion checks.
			ToolWindowManager.Create(m_Studio.Dte, m_Controls[1], "Document", Guid.NewGuid(), true, out hasSavedPosition).Show();

			Assert.True(m_Controls[0].Visible);
			Assert.Equal("Tool", m_Controls[0].FindForm().Text);
			Assert.True(m_Controls[1].Visible);
			Assert.Same(mainForm, m_Controls[1].FindForm().MdiParent);

			// Reuses the first GUID without calling Show, yet the saved position already applies.
			ToolWindowManager.Create(m_Studio.Dte, m_Controls[2], "Tool", guid, false, out hasSavedPosition);
			Assert.True(hasSavedPosition);
			// The new frame copies the bounds of the first frame shown with this GUID.
			Assert.Equal(m_Controls[0].FindForm().Bounds, m_Controls[2].FindForm().Bounds);
		}
	}
}
