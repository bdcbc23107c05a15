using System;
using System.Data.SqlClient;
using System.Linq;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS.VersionSpecific
{
    /// <summary>
    /// Scripts an object as ALTER through an SMO Server over the caller's connection.
    /// </summary>
    public class SmoAdapter : ISmoAdapter
    {
        private readonly ISmoScripter m_Scripter = new SmoScripter_2008r2AndBefore();

        public string ScriptAsAlter(SqlConnection openSqlConnection, string databaseName, string schemaName, string scriptableObjectName)
        {
            var serverConnection = new ServerConnection(new Microsoft.Data.SqlClient.SqlConnection(openSqlConnection.ConnectionString));
            var database = new Server(serverConnection).Databases[databaseName];
            var lines = m_Scripter.Script(FindObject(database, schemaName, scriptableObjectName));
            return string.Join(Environment.NewLine, lines.Cast<string>().ToArray());
        }

        /// <summary>
        /// Procedures, views, functions, triggers (of the database, then of its tables) and tables,
        /// in that order; null when none has that name.
        /// </summary>
        private static SqlSmoObject FindObject(Database database, string schemaName, string name)
        {
            return (SqlSmoObject) database.StoredProcedures[name, schemaName]
                ?? (SqlSmoObject) database.Views[name, schemaName]
                ?? (SqlSmoObject) database.UserDefinedFunctions[name, schemaName]
                ?? (SqlSmoObject) database.Triggers[name]
                ?? (SqlSmoObject) database.Tables.Cast<Table>()
                    .Where(table => table.Schema == schemaName)
                    .SelectMany(table => table.Triggers.Cast<Trigger>())
                    .FirstOrDefault(trigger => trigger.Name == name)
                ?? database.Tables[name, schemaName];
        }
    }
}
