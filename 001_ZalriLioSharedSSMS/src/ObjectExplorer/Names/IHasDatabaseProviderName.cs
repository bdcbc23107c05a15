/*
 * Contract for types that expose a database provider name; with no access modifier it is internal,
 * unlike the public contracts beside it.
 */
using System.Diagnostics.CodeAnalysis;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.ObjectExplorer.Names
{
    interface IHasDatabaseProviderName
    {
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "Database", Justification = "Follows the model of IDatabaseProviderName")]
        IDatabaseProviderName DatabaseProviderName { get; }
    }
}
