namespace ZalriLio.SharedSSMS.Interface
{
	using System;

	/// <summary>
	/// A common interface for TableAdapters and ViewAdapters
	/// </summary>
	public interface IDatabaseObject
	{
		/// <summary>
		/// Schema and Name are held unquoted; combine them for scripting as needed.
		/// </summary>
		string Schema { get; }

		string Name { get; }

		ObjectType Type { get; }
	}
}
