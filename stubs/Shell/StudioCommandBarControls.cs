// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The controls of a command bar; positions are 1-based.
	/// </summary>
	[StandIn(typeof(CommandBarControls))]
	public class StudioCommandBarControls
	{
		private readonly List<StudioCommandBarControl> m_Controls = new List<StudioCommandBarControl>();

		public int Count
		{
			get { return m_Controls.Count; }
		}

		/// <summary>
		/// Adds a popup (the only kind added this way here) before the given position, or at the end.
		/// </summary>
		public StudioCommandBarPopup Add(object type, [Optional] object id, [Optional] object parameter, object before, [Optional] object temporary)
		{
			if (!MsoControlType.msoControlPopup.Equals(type))
				throw new NotSupportedException("The shell stand-in adds only popups to command bars");
			var popup = new StudioCommandBarPopup();
			Insert(popup, before is int ? (int) before : m_Controls.Count + 1);
			return popup;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Controls.Select(control => InteropProxy.Wrap<CommandBarControl>(control)).ToList().GetEnumerator();
		}

		internal int IndexOf(StudioCommandBarControl control)
		{
			return m_Controls.IndexOf(control) + 1;
		}

		internal void Insert(StudioCommandBarControl control, int position)
		{
			control.Container = this;
			m_Controls.Insert(position - 1, control);
		}

		internal void Remove(StudioCommandBarControl control)
		{
			m_Controls.Remove(control);
		}
	}
}
