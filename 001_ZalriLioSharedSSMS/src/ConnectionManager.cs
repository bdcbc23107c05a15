/*
 * Gives static access to a connection manager created on first use by the generic base class, and
 * forwards calls such as reading the focused object's connection or showing the connection dialog
 * to it. The static constructor subscribes to the implementation's dialog opened and closed events
 * and re-raises them as static events. Callers can then listen without holding the implementation.
 */
using System;
using System.Windows.Forms;
using EnvDTE80;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS
{
	/// <summary>
	/// Static access to the version-specific connection manager.
	/// </summary>
	[DoNotObfuscateType]
	public class ConnectionManager : VersionSpecificClass<IConnectionManager>
	{
		/// <summary>
		/// Runs once, before any static member is first used, so the implementation is created here
		/// and its events are wired a single time.
		/// </summary>
		static ConnectionManager()
		{
			Implementation.ConnectionDialogOpened += OnConnectionDialogOpened;
			Implementation.ConnectionDialogClosed += OnConnectionDialogClosed;
		}

		private ConnectionManager()
		{
		}

		public static IConnectionProperties FocusedObjectConnectionProperties(DTE2 application)
		{
			return Implementation.FocusedObjectConnectionProperties(application);
		}

		internal static Guid DefaultServerTypeGuid
		{
			get { return Implementation.DefaultServerTypeGuid; }
		}

		public static bool ShowConnectionDialog(IWin32Window parent, out IConnectionProperties connectionProperties, string server, string database)
		{
			return Implementation.GetConnectionFromUser(parent, out connectionProperties, server, database);
		}

		public static event EventHandler<SsmsConnectionDialogClosedEventArgs> ConnectionDialogClosed;
		public static event EventHandler<SsmsConnectionDialogOpenedEventArgs> ConnectionDialogOpened;

		private static void OnConnectionDialogClosed(object sender, SsmsConnectionDialogClosedEventArgs e)
		{
			// Copying the delegate to a local keeps an unsubscribe on another thread from nulling
			// it between the check and the call.
			var handler = ConnectionDialogClosed;
			if (handler != null)
				handler(sender, e);
		}

		private static void OnConnectionDialogOpened(object sender, SsmsConnectionDialogOpenedEventArgs e)
		{
			var handler = ConnectionDialogOpened;
			if (handler != null)
				handler(sender, e);
		}

		public static void ShowConnectionDialog(DTE2 dte2)
		{
			Implementation.ShowConnectionDialog(dte2);
		}
	}
}
