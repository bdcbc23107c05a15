/*
 * Kinds of SQL Server objects, covering tables, views, procedures, constraints, rules, triggers,
 * functions and a few others.
 */
namespace ZalriLio.SharedSSMS.ObjectExplorer
{
    public enum SysObjectType
    {
        /// <summary>
        /// Being first, Unknown has value 0 and is the default of an unset field.
        /// </summary>
        Unknown,
        UserTable,
        SystemTable,
        InternalTable,
        View,
        StoredProcedure,
        ExtendedStoredProcedure,
        ClrStoredProcedure,
        CheckConstraint,
        DefaultConstraint,
        ForeignKeyConstraint,
        PrimaryKeyConstraint,
        UniqueConstraint,
        Rule,
        Trigger,
        ClrTrigger,
        ScalarFunction,
        TableValuedFunction,
        InlineTableValueFunction,
        ClrScalarFunction,
        ClrTableValuedFunction,
        Synonym,
        PlanGuide,
        ServiceQueue,
        TableType
    }
}
