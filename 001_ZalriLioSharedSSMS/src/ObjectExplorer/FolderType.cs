namespace ZalriLio.SharedSSMS.ObjectExplorer
{
	/// <summary>
	/// Lists all known system object folder types that can be returned from the server. Developed
	/// through experimentation and examining ZalriLio' SQL Compare Integration values.
	/// </summary>
	public enum FolderType
	{
		/// <summary>
		/// Unknown is the default value for a folder that is not recognized.
		/// </summary>
		Unknown,
		Tables,
		Views,
		Synonyms,
		Programmability,
		ServiceBroker,
		Storage,
		Security,
		SystemTables,
		SystemViews,
		StoredProcedures,
		SystemStoredProcedures,
		Functions,
		DatabaseTriggers,
		Assemblies,
		Types,
		Rules,
		Defaults,
		Roles,
		Users,
		Schemas,
		MessageTypes,
		Contracts,
		Queues,
		Services,
		Routes,
		SystemDatabases,
		DatabaseRoles,
		ApplicationRoles,
		Triggers,
		Databases,
		Constraints,
		DatabaseDiagrams,
		Columns,
		Keys,
		Indexes,
		Statistics
	}
}
