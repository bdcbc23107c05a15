using System.Data.SqlClient;
using ZalriLio.SharedSSMS.Interface;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS
{
    /// <summary>
    /// Fetches definition for SQL Server objects
    /// (synchronously)
    /// </summary>
    public class SmoAdapter : VersionSpecificClass<ISmoAdapter>, ISmoAdapter
    {
        /// <summary>
        /// Captured once in the constructor so each call reuses the same implementation instance.
        /// </summary>
        private readonly ISmoAdapter m_VersionSpecificSmoAdapter;

        /// <summary>
        /// Default constructor
        /// </summary>
        public SmoAdapter()
        {
            m_VersionSpecificSmoAdapter = Implementation;
        }

        /// <summary>
        /// Fetches definition for the SQL Server object of the given name and schema
        /// (synchronously)
        /// </summary>
        /// <returns>The definition of the chosen object</returns>
        public string ScriptAsAlter(SqlConnection openSqlConnection, string databaseName, string schemaName, string scriptableObjectName)
        {
            // The connection must already be open; the name is looked up by database, schema and
            // object name.
            return m_VersionSpecificSmoAdapter.ScriptAsAlter(openSqlConnection, databaseName, schemaName, scriptableObjectName);
        }
    }
}
