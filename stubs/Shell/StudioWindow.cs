// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Windows.Forms;
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A shell window over a real Form.
	/// </summary>
	[StandIn(typeof(Window))]
	public class StudioWindow
	{
		private readonly Form m_Form;

		public StudioWindow(Form form)
		{
			m_Form = form;
		}

		public Form Form
		{
			get { return m_Form; }
		}

		public IntPtr HWnd
		{
			get { return m_Form.Handle; }
		}

		public string Caption
		{
			get { return m_Form.Text; }
			set { m_Form.Text = value; }
		}
	}
}
