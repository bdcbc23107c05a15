// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The open documents, in the order they were opened.
	/// </summary>
	[StandIn(typeof(Documents))]
	public class StudioDocuments
	{
		private readonly List<StudioDocument> m_Documents = new List<StudioDocument>();

		public IEnumerator GetEnumerator()
		{
			return m_Documents.Select(document => InteropProxy.Wrap<Document>(document)).ToList().GetEnumerator();
		}

		internal void Add(StudioDocument document)
		{
			m_Documents.Add(document);
		}
	}
}
