/*
 * Extension that switches an open connection's current database to master with USE master,
 * swallowing any DbException. A connection in any other state is left untouched.
 */
using System.Data;
using System.Data.Common;
using ZalriLio.Shared.Utils;
using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.Util
{
	public static class SqlConnectionUtils
	{
		[DoNotCaptureVariables]
		public static void MoveBackToMaster(this IDbConnection conn)
		{
			if(conn.State == ConnectionState.Open)
			{
				try
				{
					using (var connectionMovingCommand = conn.CreateCommand())
					{
						connectionMovingCommand.CommandText = "USE master";
						connectionMovingCommand.ExecuteNonQuery();
					}
				}
				catch (DbException)
				{
					//ignore.
				}
			}
		}
	}
}
