// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using EnvDTE;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// A connected add-in: its progID and the add-in object itself.
	/// </summary>
	[StandIn(typeof(AddIn))]
	public class StudioAddIn
	{
		private readonly string m_ProgID;
		private readonly object m_Object;

		public StudioAddIn(string progID, object addInObject)
		{
			m_ProgID = progID;
			m_Object = addInObject;
		}

		public string ProgID
		{
			get { return m_ProgID; }
		}

		public object Object
		{
			get { return m_Object; }
		}
	}
}
