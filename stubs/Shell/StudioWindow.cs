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

		/// <summary>
		/// "Document" for a document's window, "Tool" for a tool window.
		/// </summary>
		public string Kind { get; set; }

		/// <summary>
		/// The document that a document's window shows; null in other windows.
		/// </summary>
		public StudioDocument Document { get; set; }
	}
}
