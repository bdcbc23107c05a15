// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Windows.Forms;
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The text of a document's editor.
	/// </summary>
	[StandIn(typeof(TextDocument))]
	public class StudioTextDocument
	{
		private readonly TextBox m_Editor;

		public StudioTextDocument(TextBox editor)
		{
			m_Editor = editor;
		}

		public StudioEditPoint StartPoint
		{
			get { return new StudioEditPoint(m_Editor, 0); }
		}

		public StudioEditPoint EndPoint
		{
			get { return new StudioEditPoint(m_Editor, m_Editor.TextLength); }
		}

		public StudioTextSelection Selection
		{
			get { return new StudioTextSelection(m_Editor); }
		}
	}
}
