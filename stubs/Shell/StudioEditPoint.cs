// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Windows.Forms;
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A position in an editor's text, by character offset. The pointOrCount arguments are
	/// points here, the only form called.
	/// </summary>
	[StandIn(typeof(EditPoint), typeof(TextPoint))]
	public class StudioEditPoint
	{
		private readonly TextBox m_Editor;
		private int m_Offset;

		public StudioEditPoint(TextBox editor, int offset)
		{
			m_Editor = editor;
			m_Offset = offset;
		}

		public StudioEditPoint CreateEditPoint()
		{
			return new StudioEditPoint(m_Editor, m_Offset);
		}

		/// <summary>
		/// The text between this point and the other.
		/// </summary>
		public string GetText(object pointOrCount)
		{
			var other = ((StudioEditPoint) pointOrCount).m_Offset;
			return m_Editor.Text.Substring(Math.Min(m_Offset, other), Math.Abs(m_Offset - other));
		}

		/// <summary>
		/// Inserts text at this point and moves the point past it.
		/// </summary>
		public void Insert(string text)
		{
			m_Editor.Text = m_Editor.Text.Insert(m_Offset, text);
			m_Offset += text.Length;
		}

		/// <summary>
		/// Deletes the text between this point and the other.
		/// </summary>
		public void Delete(object pointOrCount)
		{
			var other = ((StudioEditPoint) pointOrCount).m_Offset;
			var start = Math.Min(m_Offset, other);
			m_Editor.Text = m_Editor.Text.Remove(start, Math.Abs(m_Offset - other));
			m_Offset = start;
		}
	}
}
