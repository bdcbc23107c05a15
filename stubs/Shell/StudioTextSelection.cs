// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Windows.Forms;
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The selection in a document's editor.
	/// </summary>
	[StandIn(typeof(TextSelection))]
	public class StudioTextSelection
	{
		private readonly TextBox m_Editor;

		public StudioTextSelection(TextBox editor)
		{
			m_Editor = editor;
		}

		public string Text
		{
			get { return m_Editor.SelectedText; }
		}
	}
}
