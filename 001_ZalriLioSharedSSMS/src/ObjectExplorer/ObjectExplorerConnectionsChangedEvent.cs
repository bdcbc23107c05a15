/*
 * Event data carrying the set of connections after the Object Explorer's connections change. The
 * sequence is stored exactly as passed in, and only this class can set it.
 */
using System;
using System.Collections.Generic;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public class ObjectExplorerConnectionsChangedEvent : EventArgs
    {
        public IEnumerable<IConnectionProperties> Connections { get; private set; }
        public ObjectExplorerConnectionsChangedEvent(IEnumerable<IConnectionProperties> connections)
        {
            Connections = connections;
        }
    }
}
