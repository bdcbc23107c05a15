/*
 * Turns a name into a sequence of levels, each able to step down the tree.
 */
using System.Collections.Generic;
using ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    public interface IName
    {
        IEnumerable<IObjectExplorerHierarchyLevel> GetHierarchyLevels();
    }
}
