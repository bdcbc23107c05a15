/*
 * Contract for turning one SMO object into a collection of script strings.
 */
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.Smo;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    public interface ISmoScripter
    {
        StringCollection Script(SqlSmoObject toScript);
    }
}
