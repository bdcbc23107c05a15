/*
 * Declares access to SSMS connections: the focused object's connection properties, asking the user
 * for one, showing the connect dialog, and events raised as that dialog opens and closes.
 */
using System;
using System.Windows.Forms;
using EnvDTE80;

namespace ZalriLio.SharedSSMS.Interface
{
	public interface IConnectionManager
	{
		IConnectionProperties FocusedObjectConnectionProperties(DTE2 application);
		Guid DefaultServerTypeGuid { get; }
		bool GetConnectionFromUser(IWin32Window parent, out IConnectionProperties connection, string server, string database);
		void ShowConnectionDialog(DTE2 application);
		event EventHandler<SsmsConnectionDialogClosedEventArgs> ConnectionDialogClosed;
		event EventHandler<SsmsConnectionDialogOpenedEventArgs> ConnectionDialogOpened;
	}
}
