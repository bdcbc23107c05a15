// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The shell's application object, the plain side of the DTE2 that add-ins get; its services
	/// are handed out through the OLE IServiceProvider by guid, its packages started first.
	/// </summary>
	[StandIn(typeof(DTE2), typeof(Microsoft.VisualStudio.OLE.Interop.IServiceProvider))]
	public partial class Studio
	{
		private const int c_NoInterface = unchecked((int) 0x80004002);
		private readonly Dictionary<Guid, object> m_Services = new Dictionary<Guid, object>();
		private readonly StudioWindow m_MainWindow;

		public Studio()
		{
			m_MainWindow = new StudioWindow(new Form { Text = "Microsoft SQL Server Management Studio", Width = 900, Height = 600 });
			AddUIShell();
			ServiceCache.ServiceProvider = this;
		}

		/// <summary>
		/// This shell as an add-in sees it.
		/// </summary>
		public DTE2 Dte
		{
			get { return InteropProxy.Wrap<DTE2>(this); }
		}

		public StudioWindow MainWindow
		{
			get { return m_MainWindow; }
		}

		public void AddService(Type serviceType, object service)
		{
			m_Services[serviceType.GUID] = service;
		}

		public int QueryService(ref Guid guidService, ref Guid riid, out IntPtr ppvObject)
		{
			StartPackages();
			object service;
			if (!m_Services.TryGetValue(guidService, out service))
			{
				ppvObject = IntPtr.Zero;
				return c_NoInterface;
			}
			ppvObject = Marshal.GetIUnknownForObject(service);
			return 0;
		}
	}
}
