/*
 * Gives the shared Object Explorer base the Urn type, which is located at runtime by assembly and
 * type name through reflection. Everything else is inherited.
 */
using System;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    public sealed class ObjectExplorer : ObjectExplorerSharedExceptR2, IObjectExplorer
    {
        protected override Type UrnType
        {
            get
            {
                return ReflectionUtils.GetType("Microsoft.SqlServer.Management.Sdk.Sfc", "Microsoft.SqlServer.Management.Sdk.Sfc.Urn");
            }
        }
    }
}
