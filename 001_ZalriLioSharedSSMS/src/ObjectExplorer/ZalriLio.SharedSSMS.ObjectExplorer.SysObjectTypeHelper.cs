/*
 * Converts between the SysObjectType enum and the short type codes returned by sp_help, and maps
 * each value to a coarser category, a display label and a flag for whether its create text is
 * shown. Parse and GetSqlTypeString mirror each other over the same 24 codes. GetSqlTypeString
 * pads one-letter codes with a trailing space, and Parse trims, so its output parses back to the
 * same value. GeneralType, FriendyNameForSqlType and ShouldDisplayTextForSqlType throw
 * ArgumentOutOfRangeException for any enum value they do not list, so each switch must be extended
 * together.
 */
using System;

namespace ZalriLio.SharedSSMS.ObjectExplorer {
    /// <summary>
    /// Helper methods for dealing with instances of the <see cref="SysObjectType" /> enum.
    /// </summary>
    public static class SysObjectTypeHelper {
        /// <summary>
        /// Gets the general type of a specific type.
        /// In this instance, SDS will not distinguish between a user defined table and any other table.
        /// </summary>
        public static GeneralSysObjectType GeneralType(SysObjectType type) {
            // Collapses the specific kinds into buckets: three table kinds, three procedure kinds
            // including CLR and extended, five function kinds, two trigger kinds, and five
            // constraint kinds plus Rule. For example, ClrStoredProcedure falls through to
            // Procedure.
            switch (type) {
                case SysObjectType.UserTable:
                case SysObjectType.SystemTable:
                case SysObjectType.InternalTable:
                    return GeneralSysObjectType.Table;
                case SysObjectType.View:
                    return GeneralSysObjectType.View;
                case SysObjectType.StoredProcedure:
                case SysObjectType.ExtendedStoredProcedure:
                case SysObjectType.ClrStoredProcedure:
                    return GeneralSysObjectType.Procedure;
                case SysObjectType.CheckConstraint:
                case SysObjectType.DefaultConstraint:
                case SysObjectType.ForeignKeyConstraint:
                case SysObjectType.PrimaryKeyConstraint:
                case SysObjectType.UniqueConstraint:
                case SysObjectType.Rule:
                    return GeneralSysObjectType.Constraint;
                case SysObjectType.Trigger:
                case SysObjectType.ClrTrigger:
                    return GeneralSysObjectType.Trigger;
                case SysObjectType.ScalarFunction:
                case SysObjectType.TableValuedFunction:
                case SysObjectType.InlineTableValueFunction:
                case SysObjectType.ClrScalarFunction:
                case SysObjectType.ClrTableValuedFunction:
                    return GeneralSysObjectType.Function;
                // Include all non-prunable, non-schemamappable objects here
                case SysObjectType.Unknown:
                // Unknown shares the Other bucket with these types, so a code that Parse could not
                // recognise still gets a category instead of an exception.
                case SysObjectType.Synonym:
                case SysObjectType.PlanGuide:
                case SysObjectType.ServiceQueue:
                case SysObjectType.TableType:
                    return GeneralSysObjectType.Other;
                default:
                    // Reached only by a value not named above, such as an integer cast to the
                    // enum.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Parses a SQL type string as returned from sp_help
        /// </summary>
        /// <param name="sysObjectType"></param>
        public static SysObjectType Parse(string sysObjectType) {
            // Case and surrounding whitespace are ignored, so " fn" and "FN " both give
            // ScalarFunction. A null argument throws NullReferenceException from ToUpperInvariant
            // before any matching happens.
            switch (sysObjectType.ToUpperInvariant().Trim()) {
                case "C": return SysObjectType.CheckConstraint;
                case "D": return SysObjectType.DefaultConstraint;
                case "F": return SysObjectType.ForeignKeyConstraint;
                case "FN": return SysObjectType.ScalarFunction;
                case "FS": return SysObjectType.ClrScalarFunction;
                case "FT": return SysObjectType.ClrTableValuedFunction;
                case "IF": return SysObjectType.InlineTableValueFunction;
                case "IT": return SysObjectType.InternalTable;
                case "P": return SysObjectType.StoredProcedure;
                case "PC": return SysObjectType.ClrStoredProcedure;
                case "PG": return SysObjectType.PlanGuide;
                case "PK": return SysObjectType.PrimaryKeyConstraint;
                case "R": return SysObjectType.Rule;
                case "S": return SysObjectType.SystemTable;
                case "SN": return SysObjectType.Synonym;
                case "SQ": return SysObjectType.ServiceQueue;
                case "TA": return SysObjectType.ClrTrigger;
                case "TF": return SysObjectType.TableValuedFunction;
                case "TR": return SysObjectType.Trigger;
                case "TT": return SysObjectType.TableType;
                case "U": return SysObjectType.UserTable;
                case "UQ": return SysObjectType.UniqueConstraint;
                case "V": return SysObjectType.View;
                case "X": return SysObjectType.ExtendedStoredProcedure;
                // Unrecognised codes map to Unknown rather than throwing, so callers must test for
                // Unknown themselves.
                default: return SysObjectType.Unknown;
            }
        }

        /// <summary>
        /// Get the sql string for a particular sys object type
        /// </summary>
        public static string GetSqlTypeString(SysObjectType type) {
            // Every result is two characters wide; one-letter codes such as C, D or P carry a
            // trailing space. This matches the fixed-width form in which the codes are compared.
            switch (type) {
                case SysObjectType.CheckConstraint: return "C ";
                case SysObjectType.ClrScalarFunction: return "FS";
                case SysObjectType.ClrStoredProcedure: return "PC";
                case SysObjectType.ClrTableValuedFunction: return "FT";
                case SysObjectType.ClrTrigger: return "TA";
                case SysObjectType.DefaultConstraint: return "D ";
                case SysObjectType.ExtendedStoredProcedure: return "X ";
                case SysObjectType.ForeignKeyConstraint: return "F ";
                case SysObjectType.InlineTableValueFunction: return "IF";
                case SysObjectType.InternalTable: return "IT";
                case SysObjectType.PlanGuide: return "PG";
                case SysObjectType.PrimaryKeyConstraint: return "PK";
                case SysObjectType.Rule: return "R ";
                case SysObjectType.ScalarFunction: return "FN";
                case SysObjectType.ServiceQueue: return "SQ";
                case SysObjectType.StoredProcedure: return "P ";
                case SysObjectType.Synonym: return "SN";
                case SysObjectType.SystemTable: return "S ";
                case SysObjectType.TableType: return "TT";
                case SysObjectType.TableValuedFunction: return "TF";
                case SysObjectType.Trigger: return "TR";
                case SysObjectType.UniqueConstraint: return "UQ";
                case SysObjectType.UserTable: return "U ";
                case SysObjectType.View: return "V ";
                // Unknown has no code, so it lands here and yields null. Any caller that builds
                // SQL from the result has to handle null.
                default: return null;
            }
        }

        /// <summary>
        /// Gets a friendy name for the SQL type specified
        /// </summary>
        public static string FriendyNameForSqlType(SysObjectType type) {
            // Unknown has its own label here, so only values outside the listed members reach the
            // throw.
            switch (type) {
                case SysObjectType.CheckConstraint: return "Check constraint";
                case SysObjectType.ClrScalarFunction: return "CLR scalar function";
                case SysObjectType.ClrStoredProcedure: return "CLR stored procedure";
                case SysObjectType.ClrTableValuedFunction: return "CLR table valued function";
                case SysObjectType.ClrTrigger: return "CLR trigger";
                case SysObjectType.DefaultConstraint: return "Default constraint";
                case SysObjectType.ExtendedStoredProcedure: return "Extended stored procedure";
                case SysObjectType.ForeignKeyConstraint: return "Foreign key constraint";
                case SysObjectType.InlineTableValueFunction: return "Inline table value function";
                case SysObjectType.InternalTable: return "Internal table";
                case SysObjectType.PlanGuide: return "Plan guide";
                case SysObjectType.PrimaryKeyConstraint: return "Primary key constraint";
                case SysObjectType.Rule: return "Rule";
                case SysObjectType.ScalarFunction: return "Scalar function";
                case SysObjectType.ServiceQueue: return "Service queue";
                case SysObjectType.StoredProcedure: return "Stored procedure";
                case SysObjectType.Synonym: return "Synonym";
                case SysObjectType.SystemTable: return "System table";
                case SysObjectType.TableType: return "Table type";
                case SysObjectType.TableValuedFunction: return "Table valued function";
                case SysObjectType.Trigger: return "Trigger";
                case SysObjectType.UniqueConstraint: return "Unique constraint";
                case SysObjectType.Unknown: return "Unknown";
                case SysObjectType.UserTable: return "User table";
                case SysObjectType.View: return "View";
                default: throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Gets a boolean which indicates whether the text of the create statement should be displayed for the SQL type specified
        /// </summary>
        public static bool ShouldDisplayTextForSqlType(SysObjectType type) {
            // Only seven types return true: View, StoredProcedure, Rule, Trigger and the three
            // T-SQL function kinds. The CLR-backed and extended procedures, functions and triggers
            // return false along with tables, constraints and the rest.
            switch (type) {
                case SysObjectType.View:
                case SysObjectType.StoredProcedure:
                case SysObjectType.Rule:
                case SysObjectType.Trigger:
                case SysObjectType.ScalarFunction:
                case SysObjectType.TableValuedFunction:
                case SysObjectType.InlineTableValueFunction:
                    return true;
                case SysObjectType.Unknown:
                case SysObjectType.UserTable:
                case SysObjectType.SystemTable:
                case SysObjectType.InternalTable:
                case SysObjectType.ExtendedStoredProcedure:
                case SysObjectType.ClrStoredProcedure:
                case SysObjectType.CheckConstraint:
                case SysObjectType.DefaultConstraint:
                case SysObjectType.ForeignKeyConstraint:
                case SysObjectType.PrimaryKeyConstraint:
                case SysObjectType.UniqueConstraint:
                case SysObjectType.ClrTrigger:
                case SysObjectType.ClrScalarFunction:
                case SysObjectType.ClrTableValuedFunction:
                case SysObjectType.Synonym:
                case SysObjectType.PlanGuide:
                case SysObjectType.ServiceQueue:
                case SysObjectType.TableType:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
