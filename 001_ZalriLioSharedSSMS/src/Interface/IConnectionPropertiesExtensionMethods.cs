using System.Data.SqlClient;
using SmartAssembly.Attributes;

namespace ZalriLio.SharedSSMS.Interface
{
	/// <summary>
	/// Extension methods that work on IConnectionProperties.
	/// </summary>
	[DoNotObfuscateType]
	public static class IConnectionPropertiesExtensionMethods
	{
		/// <summary>
		/// Determines whether this connection has a valid server and database.
		/// </summary>
		/// <param name="connectionProperties">The connection properties.</param>
		/// <returns>
		/// 	<c>true</c> if the specified connection properties is valid; otherwise, <c>false</c>.
		/// </returns>
		[DoNotCaptureVariables]
		public static bool IsValid(this IConnectionProperties connectionProperties)
		{
			// An empty server or database name still counts as valid; only null fails.
			return connectionProperties.ServerName != null && connectionProperties.DatabaseName != null;
		}

		/// <summary>
		/// Returns a connection string generated from the specified connection properties.
		/// </summary>
		/// <param name="connectionProperties">The connection properties.</param>
		/// <returns>a connection string generated from the specified connection properties.</returns>
		[DoNotCaptureVariables]
		public static string ConnectionString(this IConnectionProperties connectionProperties)
		{
			// SqlConnectionStringBuilder quotes the values, and it throws ArgumentNullException
			// when a string property is set to null, so the server and database must be non-null
			// and the login and application name are set only when given.
			var builder = new SqlConnectionStringBuilder
			{
				DataSource = connectionProperties.ServerName,
				InitialCatalog = connectionProperties.DatabaseName,
				IntegratedSecurity = connectionProperties.IntegratedSecurity
			};
			if (connectionProperties.UserName != null)
				builder.UserID = connectionProperties.UserName;
			if (connectionProperties.Password != null)
				builder.Password = connectionProperties.Password;
			if (connectionProperties.ApplicationName != null)
				builder.ApplicationName = connectionProperties.ApplicationName;

			return builder.ConnectionString;
		}

		/// <summary>
		/// Returns a Sql connection generated from the specified connection properties.
		/// </summary>
		/// <param name="connectionProperties">The connection properties.</param>
		/// <returns>a Sql connection generated from the specified connection properties.</returns>
		[DoNotCaptureVariables]
		public static SqlConnection SqlConnection(this IConnectionProperties connectionProperties)
		{
			// The caller owns the returned connection, which is not yet open, and must dispose it.
			return new SqlConnection(ConnectionString(connectionProperties));
		}
	}
}
