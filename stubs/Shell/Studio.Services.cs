// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// SSMS's packages: Object Explorer, docked in the main window, and the query windows' script
	/// factory. Like shell packages they start on first use; starting registers their services.
	/// </summary>
	public partial class Studio : IServiceProvider
	{
		private ObjectExplorerService m_ObjectExplorer;
		private ScriptFactory m_ScriptFactory;

		public ObjectExplorerService ObjectExplorer
		{
			get
			{
				StartPackages();
				return m_ObjectExplorer;
			}
		}

		public ScriptFactory ScriptFactory
		{
			get
			{
				StartPackages();
				return m_ScriptFactory;
			}
		}

		public object GetService(Type serviceType)
		{
			StartPackages();
			object service;
			m_Services.TryGetValue(serviceType.GUID, out service);
			return service;
		}

		private void StartPackages()
		{
			if (m_ObjectExplorer != null)
				return;
			m_ObjectExplorer = new ObjectExplorerService();
			m_MainWindow.Form.Controls.Add(m_ObjectExplorer.Tree);
			AddService(typeof(IObjectExplorerService), m_ObjectExplorer);
			m_ScriptFactory = new ScriptFactory(this);
			AddService(typeof(ScriptFactory), m_ScriptFactory);
		}
	}
}
