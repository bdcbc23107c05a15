// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// What buttons and popups share: a caption, a group line before it, its place in its bar.
	/// </summary>
	public abstract class StudioCommandBarControl
	{
		public string Caption { get; set; }

		public bool BeginGroup { get; set; }

		public abstract MsoControlType Type { get; }

		public int Index
		{
			get { return Container.IndexOf(this); }
		}

		internal StudioCommandBarControls Container { get; set; }

		public void Delete([Optional] object temporary)
		{
			Container.Remove(this);
		}
	}
}
