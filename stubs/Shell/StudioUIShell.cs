// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's UI service: it makes the tool window frames, document-like ones inside the main
	/// window, and remembers by guid where the frames that it has shown were.
	/// </summary>
	[StandIn(typeof(IVsUIShell))]
	public class StudioUIShell
	{
		private readonly Dictionary<Guid, Rectangle> m_Positions = new Dictionary<Guid, Rectangle>();
		private readonly Form m_MainForm;

		public StudioUIShell(Form mainForm)
		{
			m_MainForm = mainForm;
			m_MainForm.IsMdiContainer = true;
		}

		/// <summary>
		/// punkTool is the control that the frame hosts; pfDefaultPosition[0] is 0 where the frame
		/// opens at a position that the shell remembers for the guid.
		/// </summary>
		public int CreateToolWindow(uint grfCTW, uint dwToolWindowId, object punkTool, ref Guid rclsidTool, ref Guid rguidPersistenceSlot, ref Guid rguidAutoActivate, object psp, string pszCaption, int[] pfDefaultPosition, out StudioWindowFrame ppWindowFrame)
		{
			ppWindowFrame = new StudioWindowFrame(this, rguidPersistenceSlot, (Control) punkTool, pszCaption);
			var form = ppWindowFrame.Form;
			if ((grfCTW & (uint) __VSCREATETOOLWIN2.CTW_fDocumentLikeTool) != 0)
				form.MdiParent = m_MainForm;
			Rectangle position;
			pfDefaultPosition[0] = 1;
			if (m_Positions.TryGetValue(rguidPersistenceSlot, out position))
			{
				form.StartPosition = FormStartPosition.Manual;
				form.Bounds = position;
				pfDefaultPosition[0] = 0;
			}
			return 0;
		}

		public void SavePosition(Guid guid, Rectangle position)
		{
			m_Positions[guid] = position;
		}
	}
}
