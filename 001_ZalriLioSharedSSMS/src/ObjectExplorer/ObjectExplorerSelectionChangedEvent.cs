/*
 * Event data carrying the Object Explorer node that became selected. The node is set once, in the
 * constructor.
 */
using System;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public class ObjectExplorerSelectionChangedEvent : EventArgs
    {        
        public IObjectExplorerNode Node { get; private set; }
        
        public ObjectExplorerSelectionChangedEvent(IObjectExplorerNode node)
        {
            Node = node;
        }
    }
}
