/*
 * Members are numbered implicitly from 0 in declaration order, so Assembly is 0 and Table is 26.
 * Inserting or reordering members changes the numeric value of every later member.
 */
namespace ZalriLio.SharedSSMS.Interface
{
	/// <summary>
	/// Describes the schema based objets in the database.
	/// </summary>
	public enum ObjectType
	{
		Assembly,
		AsymmetricKey,
		Certificate,
		Contract,
		DdlTrigger,
		Default,
		EventNotification,
		FullTextCatalog,
		FullTextStoplist,
		Function_Aggregate,
		Function_UserDefinedFunction_Table,
		Function_UserDefinedFunction_Scalar,
		MessageType,
		PartitionFunction,
		PartitionScheme,
		Queue,
		Role_ApplicationRole,
		Role_Role,
		Route,
		Rule,
		Schema,
		Service,
		ServiceBinding,
		StoredProcedure,
		SymmetricKey,
		Synonym,
		Table,
		User,
		UserDefinedType_UserDefinedDataType,
		UserDefinedType_UserDefinedTableType,
		UserDefinedType_UserDefinedType,
		View,
		XmlSchemaCollection
	}
}
