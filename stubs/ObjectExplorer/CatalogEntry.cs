// Stand-in: part of the plain stand-in for SSMS's Object Explorer (see README.md), not SSMS's own code.
using System;
using Microsoft.SqlServer.Management.Sdk.Sfc;

namespace Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer
{
	/// <summary>
	/// An entry of the in-memory catalog that Object Explorer shows: a folder, or an object of an
	/// Urn type with its schema, name and children.
	/// </summary>
	public class CatalogEntry
	{
		private readonly string m_UrnType;
		private readonly string m_Schema;
		private readonly string m_Name;
		private readonly string m_Details;
		private readonly CatalogEntry[] m_Children;

		private CatalogEntry(string urnType, string schema, string name, string details, CatalogEntry[] children)
		{
			m_UrnType = urnType;
			m_Schema = schema;
			m_Name = name;
			m_Details = details;
			m_Children = children;
		}

		public static CatalogEntry Folder(string name, params CatalogEntry[] children)
		{
			return new CatalogEntry("Folder", null, name, null, children);
		}

		public static CatalogEntry Item(string urnType, string schema, string name, params CatalogEntry[] children)
		{
			return new CatalogEntry(urnType, schema, name, null, children);
		}

		/// <summary>
		/// A column or parameter, whose text adds its details.
		/// </summary>
		public static CatalogEntry Detail(string urnType, string name, string details)
		{
			return new CatalogEntry(urnType, null, name, details, new CatalogEntry[0]);
		}

		/// <summary>
		/// A server with the small catalog that every connected server shows.
		/// </summary>
		public static CatalogEntry Server(string serverName)
		{
			var customer = Detail("Param", "@Customer", "nvarchar(50), Input, No default");
			return Item("Server", null, serverName,
				Folder("Databases",
					Folder("System Databases", Item("Database", null, "master")),
					Item("Database", null, "Sales",
						Folder("Tables",
							Folder("System Tables"),
							Item("Table", "dbo", "Orders",
								Folder("Columns", Detail("Column", "Id", "PK, int, not null"), Detail("Column", "Customer", "nvarchar(50), null")))),
						Folder("Views",
							Folder("System Views"),
							Item("View", "dbo", "OrderTotals", Folder("Columns", Detail("Column", "Total", "money, null")))),
						Folder("Programmability",
							Folder("Stored Procedures",
								Folder("System Stored Procedures"),
								Item("StoredProcedure", "dbo", "AddOrder", Folder("Parameters", customer))),
							Folder("Functions",
								Folder("Table-valued Functions", Item("UserDefinedFunction", "dbo", "OrdersOf", Folder("Parameters", customer))),
								Folder("Scalar-valued Functions", Item("UserDefinedFunction", "dbo", "OrderCount"))),
							Folder("Database Triggers", Item("DatabaseDdlTrigger", null, "AuditChanges"))),
						Folder("Security", Folder("Schemas", Item("Schema", null, "dbo"))))),
				Folder("Server Objects",
					Folder("Linked Servers",
						Item("LinkedServer", null, "LINK1",
							Folder("Catalogs", Folder("System Catalogs"), Item("Catalog", null, "Sales"))))));
		}

		public string Name
		{
			get { return m_Name; }
		}

		/// <summary>
		/// What the tree shows, e.g. "dbo.Orders" or "Id (PK, int, not null)".
		/// </summary>
		public string Text
		{
			get { return (m_Schema == null ? "" : m_Schema + ".") + m_Name + (m_Details == null ? "" : " (" + m_Details + ")"); }
		}

		public bool IsFolder
		{
			get { return m_UrnType == "Folder"; }
		}

		public CatalogEntry[] Children
		{
			get { return m_Children; }
		}

		/// <summary>
		/// This entry's Urn under its owner's Urn, e.g. "Server[@Name='s']/Database[@Name='Sales']".
		/// </summary>
		public string GetUrn(string ownerUrn)
		{
			var urn = String.Format("{0}[@Name='{1}'{2}]", m_UrnType, Urn.EscapeString(m_Name),
				m_Schema == null ? "" : String.Format(" and @Schema='{0}'", Urn.EscapeString(m_Schema)));
			return ownerUrn == null ? urn : ownerUrn + "/" + urn;
		}
	}
}
