/*
 * Turns SSMS's UIConnectionInfo into the add-in's connection properties and back, and shows SSMS's
 * connect dialog. Both public dialog methods go through the private ShowConnectionDialog. That
 * method raises ConnectionDialogOpened when the dialog is shown, and raises ConnectionDialogClosed
 * once it returns, whatever the result. GetConnectionProperties and GetUIConnectionInfo map the
 * same fields, keeping the database in the DATABASE advanced option and the authentication as a
 * 0/1 code.
 */
using System;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Connections through SSMS's connect dialog, query windows and Object Explorer.
    /// </summary>
    public sealed class ConnectionManager : IConnectionManager
    {
        /// <summary>
        /// Key of the advanced option that holds the database name in both directions of the
        /// mapping.
        /// </summary>
        private const string c_DatabaseOption = "DATABASE";
        /// <summary>
        /// AuthenticationType codes: only Windows authentication reads back as integrated security,
        /// and any other code reads back as not integrated.
        /// </summary>
        private const int c_WindowsAuthentication = 0;
        private const int c_SqlServerAuthentication = 1;

        public event EventHandler<SsmsConnectionDialogClosedEventArgs> ConnectionDialogClosed;
        public event EventHandler<SsmsConnectionDialogOpenedEventArgs> ConnectionDialogOpened;

        public Guid DefaultServerTypeGuid
        {
            get { return ServerTypes.SqlServer; }
        }

        /// <summary>
        /// The active query window's connection, else the Object Explorer selection's.
        /// </summary>
        public IConnectionProperties FocusedObjectConnectionProperties(DTE2 application)
        {
            // A query window's connection wins over the Object Explorer selection, which is tried
            // only when no query window connection is active.
            var queryWindowConnection = ServiceProvider.GetService<ScriptFactory>(application).CurrentlyActiveWndConnectionInfo;
            if (queryWindowConnection != null)
            {
                return GetConnectionProperties(queryWindowConnection, null);
            }
            // A selection that carries no connection, or no selection at all, falls through to the
            // invalid connection.
            var selection = SharedSSMS.ObjectExplorer.ObjectExplorer.ObjectExplorerSelection as IObjectExplorerNodeWithAssociatedConnection;
            if (selection != null)
            {
                return selection.ConnectionProperties;
            }
            return ConnectionProperties.InvalidConnection;
        }

        public bool GetConnectionFromUser(IWin32Window parent, out IConnectionProperties connection, string server, string database)
        {
            UIConnectionInfo connectionInfo;
            var chosen = ShowConnectionDialog(parent, server, database, out connectionInfo);
            // On a cancelled dialog the out value is null rather than a partial connection.
            connection = chosen ? GetConnectionProperties(connectionInfo, null) : null;
            return chosen;
        }

        /// <summary>
        /// Object Explorer connects to the server chosen.
        /// </summary>
        public void ShowConnectionDialog(DTE2 application)
        {
            UIConnectionInfo connectionInfo;
            if (ShowConnectionDialog(new ParentWindow(application), null, null, out connectionInfo))
            {
                ServiceProvider.GetService<IObjectExplorerService>(application).ConnectToServer(connectionInfo);
            }
        }

        private bool ShowConnectionDialog(IWin32Window parent, string server, string database, out UIConnectionInfo connection)
        {
            // The dialog is disposed once the result and its Connection have been read.
            using (var dialog = new ConnectionDialog(server, database))
            {
                // The handler is attached before ShowDialog so that ConnectionDialogOpened can
                // reach the dialog while it is on screen. The event field is copied first so that
                // a listener removed meanwhile does not leave a null call.
                dialog.Shown += delegate
                {
                    var opened = ConnectionDialogOpened;
                    if (opened != null)
                        opened(this, new SsmsConnectionDialogOpenedEventArgs(dialog));
                };
                var result = dialog.ShowDialog(parent);
                // Closed is raised for every result, OK or not, before Connection is read.
                var closed = ConnectionDialogClosed;
                if (closed != null)
                    closed(this, new SsmsConnectionDialogClosedEventArgs(result));
                connection = dialog.Connection;
                // The out value is filled whatever the result; only OK returns true.
                return result == DialogResult.OK;
            }
        }

        /// <summary>
        /// SSMS's connection info as connection properties; a null databaseName takes the
        /// connection's own database.
        /// </summary>
        internal static ConnectionProperties GetConnectionProperties(UIConnectionInfo connection, string databaseName)
        {
            // Example: Windows authentication (0) with a DATABASE option of master and a null
            // databaseName gives IntegratedSecurity true and DatabaseName master.
            return new ConnectionProperties
                       {
                           ServerName = connection.ServerName,
                           DatabaseName = databaseName ?? connection.AdvancedOptions[c_DatabaseOption],
                           IntegratedSecurity = connection.AuthenticationType == c_WindowsAuthentication,
                           UserName = connection.UserName,
                           Password = connection.Password,
                           ApplicationName = connection.ApplicationName,
                           ServerType = connection.ServerType
                       };
        }

        /// <summary>
        /// Connection properties as SSMS's connection info: the inverse of GetConnectionProperties.
        /// </summary>
        internal static UIConnectionInfo GetUIConnectionInfo(IConnectionProperties connection)
        {
            var connectionInfo = new UIConnectionInfo
                                     {
                                         ServerName = connection.ServerName,
                                         AuthenticationType = connection.IntegratedSecurity ? c_WindowsAuthentication : c_SqlServerAuthentication,
                                         UserName = connection.UserName,
                                         Password = connection.Password,
                                         ApplicationName = connection.ApplicationName,
                                         ServerType = connection.ServerType
                                     };
            // The database is set through the AdvancedOptions indexer so that
            // GetConnectionProperties can read it back under the same key.
            connectionInfo.AdvancedOptions[c_DatabaseOption] = connection.DatabaseName;
            return connectionInfo;
        }
    }
}
