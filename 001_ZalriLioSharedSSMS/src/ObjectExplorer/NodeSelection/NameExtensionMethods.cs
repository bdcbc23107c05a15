/*
 * Turns an Object Explorer name into the database provider it refers to, and that provider into
 * connection properties naming a server and a database.
 */
using ZalriLio.SharedSSMS.ObjectExplorer.Names;

namespace ZalriLio.SharedSSMS.ObjectExplorer.NodeSelection
{
    static class NameExtensionMethods
    {
        /// <summary>
        /// Returns the name itself when it is a provider, the provider it holds when it has one,
        /// and null otherwise.
        /// </summary>
        public static IDatabaseProviderName GetDatabaseProviderName(this IName name)
        {
            if (name is IDatabaseProviderName)
            {
                return (IDatabaseProviderName)name;
            }

            if (name is IHasDatabaseProviderName)
            {
                return ((IHasDatabaseProviderName)name).DatabaseProviderName;
            }

            return null;
        }

        public static ConnectionProperties GetConnectionProperties(this IDatabaseProviderName databaseProviderName, bool evaluateLinkedServers = true)
        {
            // Null in gives null out, so GetDatabaseProviderName results can be passed through
            // directly.
            if (databaseProviderName == null)
            {
                return null;
            }

            LinkedServerName linkedServerName = databaseProviderName as LinkedServerName;

            // For a linked server, evaluateLinkedServers picks which server is used. For example,
            // linked server L defined on server S with database D gives ServerName L when true,
            // and S when false; DatabaseName is D either way.
            if (linkedServerName != null)
            {
                if(evaluateLinkedServers)
                {
                   return new ConnectionProperties
                           {
                               ServerName = linkedServerName.Name,
                               DatabaseName = linkedServerName.Database,
                           };
                }
            }

            return new ConnectionProperties
                       {
                           ServerName = databaseProviderName.Server,
                           DatabaseName = databaseProviderName.Database,
                       };
        }
    }
}
