using System;

namespace ZalriLio.SharedSSMS.Interface
{
	/// <summary>
	/// Represents the properties of connection to SSMS. There are two implementations - one used to represent SSMS 2005
	/// connetions and one for SSMS 2008 connections.
	/// </summary>
	/// <remarks>It purposefully does not have a ConnectionString property, as those representations vary between applications.</remarks>
	public interface IConnectionProperties : IEquatable<IConnectionProperties>
	{
		/// <summary>
		/// Password may be empty when IntegratedSecurity is true.
		/// </summary>
		string ServerName { get; }
		string DatabaseName { get; }
		bool IntegratedSecurity { get; }
		string UserName { get; }
		string Password { get; }
		string ApplicationName { get; }
		/// <summary>
		/// Compare this with DefaultServerTypeGuid to tell database engine connections apart from
		/// others.
		/// </summary>
		Guid ServerType { get; }
		Version ServerVersion { get; }
	}
}
