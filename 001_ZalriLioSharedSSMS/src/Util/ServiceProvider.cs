/*
 * Fetches a COM service from the SSMS shell by treating the DTE2 object as an OLE IServiceProvider
 * and querying with the service and interface types' GUIDs. A zero pointer yields null.
 */
using System;
using System.Runtime.InteropServices;
using EnvDTE80;

namespace ZalriLio.SharedSSMS.Util
{
	public class ServiceProvider
	{
		public static T GetService<T>(DTE2 application)
		{
			return GetService<T>(application, typeof(T));
		}

		public static T GetService<T>(DTE2 application, Type serviceType)
		{
			return (T) GetService(application, serviceType, typeof (T));
		}

		public static object GetService(DTE2 application, Type serviceType, Type interfaceType)
		{
			var serviceProvider = (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)application;
			IntPtr pointer;
			Guid serviceGuid = serviceType.GUID;
			Guid interfaceGuid = interfaceType.GUID;
			serviceProvider.QueryService(ref serviceGuid, ref interfaceGuid, out pointer);
			if (pointer != IntPtr.Zero)
			{
				try
				{
					return Marshal.GetObjectForIUnknown(pointer);
				}
				finally
				{
					// GetObjectForIUnknown keeps its own reference, so the reference from
					// QueryService is released even if wrapping fails.
					Marshal.Release(pointer);
				}
			}
			return null;
		}
	}
}
