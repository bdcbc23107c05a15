// Stand-in: part of the plain stand-in for SSMS's shell (see README.md), not SSMS's own code.
using System;

namespace Microsoft.SqlServer.Management.UI.VSIntegration
{
	/// <summary>
	/// The running shell's services, for code that has no DTE at hand.
	/// </summary>
	public static class ServiceCache
	{
		/// <summary>
		/// Set by the shell as it starts, before any add-in is loaded.
		/// </summary>
		public static IServiceProvider ServiceProvider { get; set; }
	}
}
