using System;
using SmartAssembly.Attributes;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS
{
	[DoNotObfuscateType]
	public class ConnectionProperties : IConnectionProperties, IEquatable<IConnectionProperties>
	{
		/// <summary>
		/// Uses the default constructor, so its ServerType comes from ConnectionManager and
		/// creating it starts the version-specific implementation.
		/// </summary>
		public static readonly ConnectionProperties InvalidConnection = new ConnectionProperties();

		private string m_ServerName;
		private string m_DatabaseName;
		private string m_UserName;
		private string m_Password;

		public ConnectionProperties()
		{
			// This touches ConnectionManager, whose static constructor creates the implementation,
			// so even a blank instance needs the factory.
			ServerType = ConnectionManager.DefaultServerTypeGuid;
		}

		[DoNotCaptureVariables]
		public ConnectionProperties(IConnectionProperties source)
		{
			// Fields are copied one by one; a null source throws NullReferenceException.
			ServerName = source.ServerName;
			DatabaseName = source.DatabaseName;
			IntegratedSecurity = source.IntegratedSecurity;
			UserName = source.UserName;
			Password = source.Password;
			ApplicationName = source.ApplicationName;
			ServerType = source.ServerType;
			ServerVersion = source.ServerVersion;
		}

		#region IEquatable<IConnectionProperties> Members

		[DoNotCaptureVariables]
		public bool Equals(IConnectionProperties other)
		{
			// ApplicationName, ServerType and ServerVersion are not compared, so connections that
			// differ only in these are equal; a null other throws.
			if (String.Equals(ServerName, other.ServerName)
				&& String.Equals(DatabaseName, other.DatabaseName)
				&& IntegratedSecurity.Equals(other.IntegratedSecurity)
				&& String.Equals(UserName, other.UserName)
				&& String.Equals(Password, other.Password)
				)
				return true;
			return false;
		}

		#endregion

		#region IConnectionProperties Members

		/// <summary>
		/// Gets or sets the name of the server.
		/// </summary>
		/// <value>The name of the server.</value>
		public string ServerName
		{
			[DoNotCaptureVariables]
			get { return m_ServerName; }
			[DoNotCaptureVariables]
			set { m_ServerName = value; }
		}

		/// <summary>
		/// Gets or sets the name of the database.
		/// </summary>
		/// <value>The name of the database.</value>
		public string DatabaseName
		{
			[DoNotCaptureVariables]
			get { return m_DatabaseName; }
			[DoNotCaptureVariables]
			set { m_DatabaseName = value; }
		}

		/// <summary>
		/// Gets or sets a value indicating whether to use integrated security
		/// </summary>
		/// <value>
		/// 	<c>true</c> if [integrated security]; otherwise, <c>false</c>.
		/// </value>
		public bool IntegratedSecurity { get; set; }

		/// <summary>
		/// Gets or sets the name of the user.
		/// </summary>
		/// <value>The name of the user.</value>
		public string UserName
		{
			[DoNotCaptureVariables]
			get { return m_UserName; }
			[DoNotCaptureVariables]
			set { m_UserName = value; }
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		/// <value>The password.</value>
		public string Password
		{
			[DoNotCaptureVariables]
			get { return m_Password; }
			[DoNotCaptureVariables]
			set { m_Password = value; }
		}

		public string ApplicationName { get; set; }

		/// <summary>
		/// Gets or sets the type of the server.
		/// </summary>
		/// <value>The type of the server.</value>
		public Guid ServerType { get; set; }

		/// <summary>
		/// Gets or sets the server version.
		/// </summary>
		/// <value>The server version.</value>
		public Version ServerVersion { get; set; }

		#endregion

		#region Object Overrides

		[DoNotCaptureVariables]
		public override string ToString()
		{
			return String.Format("Server: {0} Database: {1} IntegratedSecurity: {2}", ServerName, DatabaseName, IntegratedSecurity);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
				return false;
			if (ReferenceEquals(this, obj))
				return true;
			// An exact type match is required, so a subclass is never equal to a base instance
			// here, although Equals(IConnectionProperties) accepts any implementation.
			if (obj.GetType() != GetType())
				return false;
			return Equals((IConnectionProperties) obj);
		}

		[DoNotCaptureVariables]
		public override int GetHashCode()
		{
			// The 397 multiply may overflow, and unchecked lets it wrap; the hash uses the same
			// five fields as Equals.
			unchecked
			{
				int result = (ServerName != null ? ServerName.GetHashCode() : 0);
				result = (result*397) ^ (DatabaseName != null ? DatabaseName.GetHashCode() : 0);
				result = (result*397) ^ IntegratedSecurity.GetHashCode();
				result = (result*397) ^ (UserName != null ? UserName.GetHashCode() : 0);
				result = (result*397) ^ (Password != null ? Password.GetHashCode() : 0);
				return result;
			}
		}

		#endregion
	}
}
