// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell.Interop;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A tool window frame: a small Form with the hosted control filling it. The shell keeps its
	/// position when it is shown and when it closes.
	/// </summary>
	[StandIn(typeof(IVsWindowFrame))]
	public class StudioWindowFrame
	{
		private readonly StudioUIShell m_Shell;
		private readonly Guid m_Guid;
		private readonly Form m_Form;

		public StudioWindowFrame(StudioUIShell shell, Guid guid, Control control, string caption)
		{
			m_Shell = shell;
			m_Guid = guid;
			m_Form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.SizableToolWindow, ShowInTaskbar = false };
			control.Dock = DockStyle.Fill;
			m_Form.Controls.Add(control);
			m_Form.FormClosed += delegate { m_Shell.SavePosition(m_Guid, m_Form.Bounds); };
		}

		public Form Form
		{
			get { return m_Form; }
		}

		public int Show()
		{
			m_Form.Show();
			m_Shell.SavePosition(m_Guid, m_Form.Bounds);
			return 0;
		}
	}
}
