// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualStudio.CommandBars;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's menus, toolbars and context menus, in the order they were made.
	/// </summary>
	[StandIn(typeof(CommandBars))]
	public class StudioCommandBars
	{
		private readonly List<StudioCommandBar> m_Bars = new List<StudioCommandBar>();

		public StudioCommandBars(params string[] names)
		{
			foreach (var name in names)
				m_Bars.Add(new StudioCommandBar(name));
		}

		public StudioCommandBar this[object index]
		{
			get
			{
				var bar = m_Bars.FirstOrDefault(b => b.Name == (string) index);
				if (bar == null)
					throw new ArgumentException("The shell has no command bar " + index);
				return bar;
			}
		}

		public StudioCommandBar Add(object name, object position, object menuBar, object temporary)
		{
			var bar = new StudioCommandBar((string) name);
			m_Bars.Add(bar);
			return bar;
		}

		public IEnumerator GetEnumerator()
		{
			return m_Bars.Select(bar => InteropProxy.Wrap<CommandBar>(bar)).ToList().GetEnumerator();
		}
	}
}
