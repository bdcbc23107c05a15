/*
 * Declares scripting a named schema object as ALTER over an open connection.
 */
using System.Data.SqlClient;

namespace ZalriLio.SharedSSMS.Interface
{
	public interface ISmoAdapter
	{
		string ScriptAsAlter(SqlConnection openSqlConnection, string databaseName, string schemaName, string scriptableObjectName);
	}
}
