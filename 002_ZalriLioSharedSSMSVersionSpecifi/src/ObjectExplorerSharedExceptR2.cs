/*
 * Wraps SSMS's Object Explorer tree in the add-in's node model and relays its selection and
 * connection events. CreateNode turns each tree node into a node object. It builds a
 * version-specific Urn through reflection, reads the Urn's type, database, schema and name, and
 * looks at the parent folder's name to tell folder types and system objects apart. Hooking is
 * counted: each HookUpEvents call subscribes to one service and records it. Later lookups read
 * from the last service recorded, until UnHookEvents brings the count back to zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeImplementation;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Object Explorer over SSMS's tree for every version but 2008 R2. A node is told by its Urn,
    /// parsed through UrnType: its type, its database and, for an object, its schema and name.
    /// </summary>
    public abstract class ObjectExplorerSharedExceptR2 : IObjectExplorer, IObjectExplorerTreeNodeProvider
    {
        /// <summary>
        /// Urn type names that make an object node. A user-defined function starts as scalar, and
        /// GetDatabaseObject turns it into a table-valued one by its folder.
        /// </summary>
        private static readonly Dictionary<string, ObjectType> s_ObjectTypes = new Dictionary<string, ObjectType>
        {
            { "Table", ObjectType.Table },
            { "View", ObjectType.View },
            { "StoredProcedure", ObjectType.StoredProcedure },
            { "UserDefinedFunction", ObjectType.Function_UserDefinedFunction_Scalar },
            { "DatabaseDdlTrigger", ObjectType.DdlTrigger },
            { "Schema", ObjectType.Schema },
        };

        /// <summary>
        /// Services subscribed to, in hook order; m_HookCount counts HookUpEvents calls, so a
        /// service hooked twice is listed and subscribed twice.
        /// </summary>
        private readonly List<IObjectExplorerService> m_HookedServices = new List<IObjectExplorerService>();
        private int m_HookCount;

        protected abstract Type UrnType { get; }

        public event EventHandler<ObjectExplorerSelectionChangedEvent> OnSelectionChanged;
        public event EventHandler<ObjectExplorerConnectionsChangedEvent> OnConnectionsChanged;

        /// <summary>
        /// The service last hooked, else the running shell's.
        /// </summary>
        private IObjectExplorerService ObjectExplorerService
        {
            get
            {
                if (m_HookedServices.Count > 0)
                {
                    // The newest hook wins, so lookups follow the service most recently hooked.
                    return m_HookedServices[m_HookedServices.Count - 1];
                }
                return (IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService));
            }
        }

        public void HookUpEvents()
        {
            HookUpEvents((IObjectExplorerService)ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService)));
        }

        public void HookUpEvents(DTE2 application)
        {
            HookUpEvents(ServiceProvider.GetService<IObjectExplorerService>(application));
        }

        private void HookUpEvents(IObjectExplorerService objectExplorerService)
        {
            objectExplorerService.Tree.AfterSelect += OnTreeAfterSelect;
            objectExplorerService.ConnectionsChanged += OnServerConnectionsChanged;
            m_HookedServices.Add(objectExplorerService);
            // Each call adds handlers even for a service already hooked; UnHookEvents removes them
            // only when every hook has been matched.
            m_HookCount++;
        }

        /// <summary>
        /// Every subscription goes when the count reaches zero.
        /// </summary>
        public void UnHookEvents()
        {
            m_HookCount--;
            // Earlier unhooks only lower the count. With two hooks, the first UnHookEvents keeps
            // both services subscribed and the second removes every handler.
            if (m_HookCount == 0)
            {
                foreach (var objectExplorerService in m_HookedServices)
                {
                    objectExplorerService.Tree.AfterSelect -= OnTreeAfterSelect;
                    objectExplorerService.ConnectionsChanged -= OnServerConnectionsChanged;
                }
                m_HookedServices.Clear();
            }
        }

        private void OnTreeAfterSelect(object sender, TreeViewEventArgs e)
        {
            // The add-in's items join the node's context menu before it can open.
            ObjectExplorerMenuManager.AddToMenuIfNeeded(((ExplorerHierarchyNode)e.Node).HierarchyObject);
            var handler = OnSelectionChanged;
            if (handler != null)
            {
                // Listeners get a freshly built node for the tree node just selected.
                handler(this, new ObjectExplorerSelectionChangedEvent(CreateNode(e.Node)));
            }
        }

        private void OnServerConnectionsChanged(object sender, EventArgs e)
        {
            var handler = OnConnectionsChanged;
            if (handler != null)
            {
                var connections = new List<IConnectionProperties>();
                // Each top-level tree node is read as a server connection; with a null database,
                // each carries its connection's own database option.
                foreach (TreeNode serverNode in ((IObjectExplorerService)sender).Tree.Nodes)
                {
                    connections.Add(GetConnectionProperties(serverNode, null));
                }
                handler(this, new ObjectExplorerConnectionsChangedEvent(connections));
            }
        }

        public void Select(IName name, IConnectionProperties connProp)
        {
            new ObjectExplorerNodeSelector(this).Select(name, connProp);
        }

        public void TryFocusNode(TreeNode nodeToSelect)
        {
            nodeToSelect.TreeView.SelectedNode = nodeToSelect;
        }

        /// <summary>
        /// The server node of the same server and login; any login when acceptWithoutUser.
        /// </summary>
        public TreeNode GetRootNodeForConnection(IConnectionProperties connectionProperties, bool acceptWithoutUser = false)
        {
            foreach (TreeNode serverNode in ObjectExplorerService.Tree.Nodes)
            {
                var serverConnection = GetConnectionProperties(serverNode, null);
                // Example: the server name matches case-insensitively. Two Windows logins match
                // whatever the user name, while two SQL logins must share the user name. A Windows
                // node never matches a SQL login unless acceptWithoutUser is set.
                if (String.Equals(serverConnection.ServerName, connectionProperties.ServerName, StringComparison.OrdinalIgnoreCase)
                    && (acceptWithoutUser
                        || (serverConnection.IntegratedSecurity == connectionProperties.IntegratedSecurity
                            && (serverConnection.IntegratedSecurity || serverConnection.UserName == connectionProperties.UserName))))
                {
                    return serverNode;
                }
            }
            // Null when no server node matches.
            return null;
        }

        public IEnumerable<IObjectExplorerNodeWithAssociatedConnection> ServerNodes
        {
            get { return CreateNodes<IObjectExplorerNodeWithAssociatedConnection>(ObjectExplorerService.Tree.Nodes); }
        }

        public IEnumerable<IObjectExplorerDatabaseNode> GetDatabasesFromServerNode(IObjectExplorerNodeWithAssociatedConnection serverNode)
        {
            var databasesFolder = GetRootNodeForConnection(serverNode.ConnectionProperties).NavigateTo(new FolderHierarchyLevel("Databases"));
            // Runs before Nodes is read; the database list is built from whatever nodes the folder
            // then holds.
            databasesFolder.EnumerateChildrenSynchronously();
            return CreateNodes<IObjectExplorerDatabaseNode>(databasesFolder.Nodes);
        }

        public IObjectExplorerNode ObjectExplorerSelection
        {
            get
            {
                var selectedNode = ObjectExplorerService.Tree.SelectedNode;
                // Null when nothing is selected; otherwise a new node object on every read.
                return selectedNode == null ? null : CreateNode(selectedNode);
            }
        }

        /// <summary>
        /// Only 2008 R2 misses the expansion of the Databases folder.
        /// </summary>
        public void RefreshDatabasesOnlyIn2008R2()
        {
        }

        public Control OeTreeControl
        {
            get { return ObjectExplorerService.Tree; }
        }

        /// <summary>
        /// Null when none of the nodes is a T.
        /// </summary>
        private List<T> CreateNodes<T>(TreeNodeCollection treeNodes) where T : class
        {
            var nodes = new List<T>();
            foreach (TreeNode treeNode in treeNodes)
            {
                var node = CreateNode(treeNode) as T;
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            // Callers get null, not an empty list, when no node fits, for example
            // GetDatabasesFromServerNode on a folder with no database nodes.
            return nodes.Count == 0 ? null : nodes;
        }

        private IObjectExplorerNode CreateNode(TreeNode treeNode)
        {
            // Every tree node handed in must be an ExplorerHierarchyNode; otherwise the cast
            // throws InvalidCastException.
            var explorerNode = (ExplorerHierarchyNode)treeNode;
            var urn = CreateUrn(explorerNode);
            var urnType = GetUrnType(urn);
            var databaseName = GetDatabaseName(urn);
            var connection = GetConnectionProperties(treeNode, databaseName);
            var parentFolderName = GetParentFolderName(treeNode);
            var parentFolderType = GetFolderType(parentFolderName);
            // Example: a table under a folder named System Tables is a system node, while one
            // under Tables is not. A node whose parent is no folder has a null folder name and is
            // never a system node.
            var isSystemNode = parentFolderName != null && parentFolderName.StartsWith("System ");

            ObjectExplorerNode node;
            switch (urnType)
            {
                case "Database":
                    node = new ObjectExplorerDatabaseNode(connection, parentFolderType, isSystemNode, explorerNode.NodeName);
                    break;
                case "Folder":
                    node = new ObjectExplorerFolderNode(connection, parentFolderType, isSystemNode, GetFolderType(explorerNode.NodeName), databaseName);
                    break;
                case "Column":
                    // Columns and parameters sit in a folder under their object.
                    node = new ObjectExplorerColumnNode(connection, parentFolderType, isSystemNode, GetDatabaseObject(GetUrnParent(urn), treeNode.Parent.Parent), explorerNode.NodeName, databaseName);
                    break;
                case "Param":
                    // A parameter is handled as a column is: its object comes from the Urn's
                    // parent and from the tree node two levels up.
                    node = new ObjectExplorerParameterNode(connection, parentFolderType, isSystemNode, GetDatabaseObject(GetUrnParent(urn), treeNode.Parent.Parent), explorerNode.NodeName, databaseName);
                    break;
                default:
                    // Any other Urn type listed in s_ObjectTypes makes an object node; the rest
                    // get a plain node.
                    if (s_ObjectTypes.ContainsKey(urnType))
                    {
                        node = new ObjectExplorerObjectNode(connection, parentFolderType, isSystemNode, GetDatabaseObject(urn, treeNode), databaseName);
                    }
                    else
                    {
                        node = new ObjectExplorerNode(connection, parentFolderType, isSystemNode);
                    }
                    break;
            }
            // Name, type and raw Urn string are set the same way whatever node class was chosen.
            node.Name = explorerNode.NodeName;
            node.Type = urnType;
            node.Path = explorerNode.Urn;
            return node;
        }

        private static IConnectionProperties GetConnectionProperties(TreeNode treeNode, string databaseName)
        {
            // The connection comes from the tree node itself; databaseName overrides the
            // connection's database when not null.
            return ConnectionManager.GetConnectionProperties(((ExplorerHierarchyNode)treeNode).Connection, databaseName);
        }

        /// <summary>
        /// Null when the parent is no folder.
        /// </summary>
        private string GetParentFolderName(TreeNode treeNode)
        {
            var parent = treeNode.Parent as ExplorerHierarchyNode;
            // A top-level node has no parent and so gets null too.
            if (parent != null && GetUrnType(CreateUrn(parent)) == "Folder")
            {
                return parent.NodeName;
            }
            return null;
        }

        /// <summary>
        /// A folder's name without its spaces names its FolderType, e.g. "Stored Procedures".
        /// </summary>
        private static FolderType GetFolderType(string folderName)
        {
            // Example: Table-valued Functions becomes Table-valuedFunctions, which is no enum
            // name, so it gives Unknown, as does a null name.
            var typeName = folderName == null ? null : folderName.Replace(" ", String.Empty);
            if (typeName != null && Enum.IsDefined(typeof(FolderType), typeName))
            {
                return (FolderType)Enum.Parse(typeof(FolderType), typeName);
            }
            return FolderType.Unknown;
        }

        /// <summary>
        /// The folder that holds a function tells a table-valued one from a scalar one.
        /// </summary>
        private static IDatabaseObject GetDatabaseObject(object urn, TreeNode objectTreeNode)
        {
            // The indexer throws KeyNotFoundException when the Urn type is not in s_ObjectTypes.
            var objectType = s_ObjectTypes[GetUrnType(urn)];
            // objectTreeNode.Parent is the folder holding the function, so only a function under
            // Table-valued Functions becomes a table function.
            if (objectType == ObjectType.Function_UserDefinedFunction_Scalar
                && ((ExplorerHierarchyNode)objectTreeNode.Parent).NodeName == "Table-valued Functions")
            {
                objectType = ObjectType.Function_UserDefinedFunction_Table;
            }
            return new DatabaseObject { Schema = GetUrnAttribute(urn, "Schema"), Name = GetUrnAttribute(urn, "Name"), Type = objectType };
        }

        private static string GetDatabaseName(object urn)
        {
            // Walks from the Urn up through its parents. For a column Urn whose parents are a
            // table and then a database, the walk stops at the database and returns that level's
            // Name attribute.
            for (var level = urn; level != null; level = GetUrnParent(level))
            {
                if (GetUrnType(level) == "Database")
                {
                    return GetUrnAttribute(level, "Name");
                }
            }
            // Null when no level of the Urn is a Database.
            return null;
        }

        private object CreateUrn(ExplorerHierarchyNode explorerNode)
        {
            // UrnType comes from the subclass for each SSMS version; its constructor takes the
            // node's Urn string.
            return ReflectionUtils.Create<string, object>(UrnType, explorerNode.Urn);
        }

        private static string GetUrnType(object urn)
        {
            // The Urn object is reached only through reflection, by its Type and Parent properties
            // and its GetAttribute method.
            return ReflectionUtils.GetPropertyValue<object, string>(urn, "Type");
        }

        private static object GetUrnParent(object urn)
        {
            return ReflectionUtils.GetPropertyValue<object, object>(urn, "Parent");
        }

        private static string GetUrnAttribute(object urn, string attribute)
        {
            return ReflectionUtils.CallMethod<object, string, string>(urn, "GetAttribute", attribute);
        }
    }
}
