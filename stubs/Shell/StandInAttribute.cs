// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// Names the interop interfaces that a plain stand-in class stands behind; InteropProxy
	/// lets its proxy be cast to these.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class StandInAttribute : Attribute
	{
		private readonly Type[] m_Types;

		public StandInAttribute(params Type[] types)
		{
			m_Types = types;
		}

		public Type[] Types
		{
			get { return m_Types; }
		}
	}
}
