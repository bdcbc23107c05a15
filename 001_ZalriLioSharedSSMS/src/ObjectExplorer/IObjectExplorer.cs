using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE80;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.ObjectExplorer.Names;
using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    /// <summary>
    /// Facade over the studio's Object Explorer tree. Subscriptions are counted, so every
    /// HookUpEvents call needs exactly one matching UnHookEvents. An extra hook doubles every
    /// OnSelectionChanged and OnConnectionsChanged call. An unmatched unhook can drop the
    /// subscription another listener relies on. ServerNodes and GetDatabasesFromServerNode return
    /// null rather than an empty sequence when nothing is found, so check for null before
    /// enumerating. Select may create the node under the provider node, not only find an existing
    /// one. On 2008R2, call RefreshDatabasesOnlyIn2008R2 after connecting or an explicit refresh.
    /// That way a newly added database is still located and highlighted when the Databases folder
    /// has not been expanded.
    /// </summary>
    public interface IObjectExplorer
    {
        /// <summary>
        /// Hook into Object Explorer events so we can trigger events our consumers can listen to.
        /// </summary>
        /// <remarks>Calling this twice will result in multiple subscriptions, i.e. double event calls.
        /// This method maintains the count of subscriptions so that UnHookEvents must be called the same number of times as HookUpEvents
        /// (Note: Event recursion is a risk if used incorrectly, so always ensure you match up your calls, as we do not currently do any checking to prevent this)</remarks>
        void HookUpEvents();

        /// <summary>
        /// Hooks up ObjectExplorer events using the supplied DTE2 instance.
        /// </summary>
        /// <param name="application">Supplied to support plugins which are specific to a DTE2 instance e.g. Web Data Studio</param>
        void HookUpEvents(DTE2 application);

        /// <summary>
        /// Reduce the count of subscriptions to the object explorer maintaied by the serive hosting implementation and if the count reaches zero, unsubscribe from the underlying object explorer events..
        /// </summary>
        /// <remarks>Always use count methods to unbind using events - calling this without any corresponding HookUpEvents 
        /// calls could result in unsubscribing other instances of the service which want to listen to events.</remarks>
        void UnHookEvents();

        /// <summary>
        /// Select or create a node underneath an appropriate provider node
        /// </summary>
        void Select(IName name, IConnectionProperties connProp);

        /// <summary>
        /// Gets the server nodes in the ObjectExplorer tree.
        /// </summary>
        /// <remarks>Returns null if no server nodes</remarks>
        IEnumerable<IObjectExplorerNodeWithAssociatedConnection> ServerNodes { [DoNotCaptureVariables] get; }

        /// <summary>
        /// Gets underlying database nodes for the supplied server node.
        /// </summary>
        /// <param name="serverNode">The server node from which to get the underlying databases</param>
        /// <remarks>Returns null if no databases under supplied serverNode</remarks>
        [DoNotCaptureVariables]
        IEnumerable<IObjectExplorerDatabaseNode> GetDatabasesFromServerNode(
            IObjectExplorerNodeWithAssociatedConnection serverNode);

        /// <summary>
        /// Context change event.
        /// </summary>
        event System.EventHandler<ObjectExplorerSelectionChangedEvent> OnSelectionChanged;

        /// <summary>
        /// Connection setup/changed event
        /// </summary>
        event System.EventHandler<ObjectExplorerConnectionsChangedEvent> OnConnectionsChanged;

        /// <summary>
        /// Return the currently selected ObjectExplorer node in the ObjectExplorer tree view.
        /// </summary>
        IObjectExplorerNode ObjectExplorerSelection { get; }

        /// <summary>
        /// 2008R2 implementations of ObjectExplorer don't fire OES_NodeExpanded for the databases folder (probably because they don't use the non-paged cache extensions Microsoft has for 2008R2). 
        /// Calling this function on connection/explicit refresh (i.e. F5) will set the PgSelectionDB path to force our system to find and highlight the new database.
        /// This call is not required for F5, unless the user has just added a new database before issuing the call and has not yet expanded the Databases folder - this is because an expansion of databases
        /// causes Ms's ObjectExplorerServices to list the databases in ObjectExplorer and thereby also cause "OES_NodeExpanded" to be raised on 2008R2. 
        /// Microsoft raises "OES_SelectionChanged" when F5ing and OES_NodeExpanded during most other interaction with ObjectExplorer.
        /// </summary>
        void RefreshDatabasesOnlyIn2008R2();

        /// <summary>
        /// The underlying control that Object Explorer nodes are held inside
        /// </summary>
        Control OeTreeControl { get; }
    }
}
