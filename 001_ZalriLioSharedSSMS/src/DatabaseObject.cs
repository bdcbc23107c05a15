using System;
using ZalriLio.SharedSSMS.Interface;

namespace ZalriLio.SharedSSMS
{
	/// <summary>
	/// This class represents a single Database object.
	/// </summary>
	public class DatabaseObject : IDatabaseObject
	{
		/// <summary>
		/// Plain holder with no checks; any member may be null or unset.
		/// </summary>
		public string Schema { get; set; }
		public string Name { get; set; }
		public ObjectType Type { get; set; }
	}
	
}
