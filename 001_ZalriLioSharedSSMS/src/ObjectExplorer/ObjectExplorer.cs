using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE80;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    /// <summary>
    /// Static facade; every member forwards to the Implementation chosen for the running host
    /// version.
    /// </summary>
    public class ObjectExplorer : VersionSpecificClass<IObjectExplorer>
    {
        private ObjectExplorer()
        {
        }

        /// <summary>
        /// Occurs when the Object Explorer selection changes. This can include selections changed through the UI,
        /// or programmatically.
        /// </summary>
        public static event EventHandler<ObjectExplorerSelectionChangedEvent> OnSelectionChanged
        {
            // Handlers attach to the current implementation; unsubscribe with the same delegate
            // through this event to detach them.
            add { Implementation.OnSelectionChanged += value;}
            remove { Implementation.OnSelectionChanged -= value; }
        }

        /// <summary>
        /// Occurs when connections in Object Explorer are created or destroyed.
        /// </summary>
        public static event EventHandler<ObjectExplorerConnectionsChangedEvent> OnConnectionsChanged
        {
            add { Implementation.OnConnectionsChanged += value; }
            remove { Implementation.OnConnectionsChanged -= value; }
        }

        /// <summary>
        /// Returns the currently selected node in the Object Explorer
        /// </summary>
        public static IObjectExplorerNode ObjectExplorerSelection
        {
            get { return Implementation.ObjectExplorerSelection; }
        }

        /// <summary>
        /// Hooks up the events for Object Explorer in the current version of VS.
        /// </summary>
        public static void HookUpEvents()
        {
            Implementation.HookUpEvents();
        }

        /// <summary>
        /// Hooks up Object Explorer events in the specified DTE2
        /// </summary>
        /// <param name="application"></param>
        public static void HookUpEvents(DTE2 application)
        {
            Implementation.HookUpEvents(application);
        }

        /// <summary>
        /// Unhooks the events for Object Explorer in the current version of VS.
        /// </summary>
        public static void UnHookEvents()
        {
            Implementation.UnHookEvents();
        }

        /// <summary>
        /// Returns the control for the Object Explorer in the current version of SSMS
        /// </summary>
        public static Control OeTreeControl
        {
            get { return Implementation.OeTreeControl; }
        }

        /// <summary>
        /// Returns a set of all the servers connected to in Object Explorer.
        /// </summary>
        public static IEnumerable<IObjectExplorerNodeWithAssociatedConnection> ServerNodes
        {
            [DoNotCaptureVariables]
            get { return Implementation.ServerNodes; }
        }

        /// <summary>
        /// Refreshes the databases only in the current selected Object Explorer node. This is only necessary in SSMS2008R2, when
        /// the active connection string has changed, for example due to a USE statement.
        /// </summary>
        public static void RefreshDatabasesOnlyIn2008R2()
        {
            Implementation.RefreshDatabasesOnlyIn2008R2();
        }

        /// <summary>
        /// Returns a set of databases that are displayed under the given server node
        /// </summary>
        [DoNotCaptureVariables]
        public static IEnumerable<IObjectExplorerDatabaseNode> GetDatabasesFromServerNode(IObjectExplorerNodeWithAssociatedConnection serverNode)
        {
            return Implementation.GetDatabasesFromServerNode(serverNode);
        }

        /// <summary>
        /// Do whatever it takes to select the specified name and connection in Object Explorer.
        /// 
        /// This method creates a ConnectionProperties object from the connection string.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="connString"></param>
        [DoNotCaptureVariables]
        public static void Select(IName name, string connString)
        {
            // The string is parsed by SqlConnectionStringBuilder, so a malformed connection string
            // throws here before anything is selected.
            var connStringBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder(connString);

            var connProperties = new ConnectionProperties();
            connProperties.ApplicationName = connStringBuilder.ApplicationName;
            connProperties.DatabaseName = connStringBuilder.InitialCatalog;
            connProperties.IntegratedSecurity = connStringBuilder.IntegratedSecurity;
            connProperties.Password = connStringBuilder.Password;
            // DataSource is copied as written, including any instance name or port part.
            connProperties.ServerName = connStringBuilder.DataSource;
            connProperties.UserName = connStringBuilder.UserID;

            Implementation.Select(name, connProperties);
        }
    }
}
