// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's documents, each in its own window inside the main window, and the active window.
	/// </summary>
	public partial class Studio
	{
		private const string c_QueryNameFormat = "SQLQuery{0}.sql";
		private readonly StudioDocuments m_Documents = new StudioDocuments();
		private StudioWindow m_ActiveWindow;
		private int m_LastQueryNumber;

		public StudioDocuments Documents
		{
			get { return m_Documents; }
		}

		/// <summary>
		/// The main window until another window is made active.
		/// </summary>
		public StudioWindow ActiveWindow
		{
			get { return m_ActiveWindow ?? m_MainWindow; }
		}

		/// <summary>
		/// The active window's document; null while a window without one is active.
		/// </summary>
		public StudioDocument ActiveDocument
		{
			get { return ActiveWindow.Document; }
		}

		/// <summary>
		/// Opens a new query document in the main window, names it SQLQuery1.sql, SQLQuery2.sql, ...
		/// in turn and makes it active.
		/// </summary>
		public void Open(StudioDocument document)
		{
			m_MainWindow.Form.IsMdiContainer = true;
			document.ActiveWindow.Form.MdiParent = m_MainWindow.Form;
			document.ActiveWindow.Caption = String.Format(c_QueryNameFormat, ++m_LastQueryNumber);
			m_Documents.Add(document);
			document.ActiveWindow.Form.Activated += delegate { Activate(document.ActiveWindow); };
			document.ActiveWindow.Form.Show();
			Activate(document.ActiveWindow);
		}

		/// <summary>
		/// Makes a window the active one, as clicking into it does; the script factory follows the
		/// connection of the active query window.
		/// </summary>
		public void Activate(StudioWindow window)
		{
			m_ActiveWindow = window;
			ScriptFactory.CurrentlyActiveWndConnectionInfo = window.Document == null ? null : window.Document.Connection;
		}
	}
}
