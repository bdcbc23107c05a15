// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A query document: a window over a small Form with a text editor, connected to a server.
	/// </summary>
	[StandIn(typeof(Document))]
	public class StudioDocument
	{
		private const string c_TextDocument = "TextDocument";
		private readonly TextBox m_Editor = new TextBox { Multiline = true, Dock = DockStyle.Fill };
		private readonly StudioWindow m_Window;
		private readonly UIConnectionInfo m_Connection;

		public StudioDocument(UIConnectionInfo connection)
		{
			m_Connection = connection;
			var form = new Form();
			form.Controls.Add(m_Editor);
			m_Window = new StudioWindow(form) { Kind = "Document", Document = this };
			m_Editor.TextChanged += delegate { Saved = false; };
			Saved = true;
		}

		public UIConnectionInfo Connection
		{
			get { return m_Connection; }
		}

		public TextBox Editor
		{
			get { return m_Editor; }
		}

		/// <summary>
		/// The document's only window.
		/// </summary>
		public StudioWindow ActiveWindow
		{
			get { return m_Window; }
		}

		/// <summary>
		/// False from the time the text changes until it is set again.
		/// </summary>
		public bool Saved { get; set; }

		/// <summary>
		/// The text of the document for the "TextDocument" model kind.
		/// </summary>
		public object Object(string modelKind)
		{
			return modelKind == c_TextDocument ? new StudioTextDocument(m_Editor) : null;
		}
	}
}
