/*
 * A name that identifies a database by server and database strings, on top of the hierarchy levels
 * every IName supplies.
 */
using System.Diagnostics.CodeAnalysis;
using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    public interface IDatabaseProviderName : IName
    {
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Database")]
        string Database { [DoNotCaptureVariables] get; }
        string Server { [DoNotCaptureVariables] get; }
    }
}
