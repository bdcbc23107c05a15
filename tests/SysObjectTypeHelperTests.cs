/*
 * Tests SysObjectTypeHelper's mapping between sys.objects type codes and SysObjectType. Parse
 * ignores case and surrounding spaces and maps unrecognised codes to Unknown, and GetSqlTypeString
 * goes back the other way. GeneralType sorts specific types into broad groups. Values cast from
 * outside the enum make three of the helpers throw ArgumentOutOfRangeException.
 */
using System;
using Xunit;
using ZalriLio.SharedSSMS.ObjectExplorer;

namespace ZalriLio.SharedSSMS.Tests
{
	public class SysObjectTypeHelperTests
	{
		/// <summary>
		/// Lists every recognised code, then lower case, padding and an unrecognised code.
		/// </summary>
		[Theory]
		[InlineData("C", SysObjectType.CheckConstraint)]
		[InlineData("D", SysObjectType.DefaultConstraint)]
		[InlineData("F", SysObjectType.ForeignKeyConstraint)]
		[InlineData("FN", SysObjectType.ScalarFunction)]
		[InlineData("FS", SysObjectType.ClrScalarFunction)]
		[InlineData("FT", SysObjectType.ClrTableValuedFunction)]
		[InlineData("IF", SysObjectType.InlineTableValueFunction)]
		[InlineData("IT", SysObjectType.InternalTable)]
		[InlineData("P", SysObjectType.StoredProcedure)]
		[InlineData("PC", SysObjectType.ClrStoredProcedure)]
		[InlineData("PG", SysObjectType.PlanGuide)]
		[InlineData("PK", SysObjectType.PrimaryKeyConstraint)]
		[InlineData("R", SysObjectType.Rule)]
		[InlineData("S", SysObjectType.SystemTable)]
		[InlineData("SN", SysObjectType.Synonym)]
		[InlineData("SQ", SysObjectType.ServiceQueue)]
		[InlineData("TA", SysObjectType.ClrTrigger)]
		[InlineData("TF", SysObjectType.TableValuedFunction)]
		[InlineData("TR", SysObjectType.Trigger)]
		[InlineData("TT", SysObjectType.TableType)]
		[InlineData("U", SysObjectType.UserTable)]
		[InlineData("UQ", SysObjectType.UniqueConstraint)]
		[InlineData("V", SysObjectType.View)]
		[InlineData("X", SysObjectType.ExtendedStoredProcedure)]
		[InlineData(" u ", SysObjectType.UserTable)]
		[InlineData("fn", SysObjectType.ScalarFunction)]
		[InlineData("ZZ", SysObjectType.Unknown)]
		public void Parse_ReadsEachCodeIgnoringCaseAndPadding(string code, SysObjectType expected)
		{
			Assert.Equal(expected, SysObjectTypeHelper.Parse(code));
		}

		[Fact]
		public void GetSqlTypeString_ParsesBackToTheSameType()
		{
			// Round-trips every enum value. Single-letter codes such as C must therefore come back
			// padded to two characters, which Parse's trimming accepts.
			foreach (SysObjectType type in Enum.GetValues(typeof(SysObjectType)))
			{
				if (type == SysObjectType.Unknown)
				{
					// Unknown has no code, so it gives null instead of a string.
					Assert.Null(SysObjectTypeHelper.GetSqlTypeString(type));
					continue;
				}
				// Each returned code is exactly two characters long.
				var code = SysObjectTypeHelper.GetSqlTypeString(type);
				Assert.Equal(2, code.Length);
				Assert.Equal(type, SysObjectTypeHelper.Parse(code));
			}
		}

		/// <summary>
		/// Samples each group, including the less obvious ones: InternalTable is a Table, Rule is a
		/// Constraint, and TableType is Other.
		/// </summary>
		[Theory]
		[InlineData(SysObjectType.InternalTable, GeneralSysObjectType.Table)]
		[InlineData(SysObjectType.View, GeneralSysObjectType.View)]
		[InlineData(SysObjectType.ClrStoredProcedure, GeneralSysObjectType.Procedure)]
		[InlineData(SysObjectType.Rule, GeneralSysObjectType.Constraint)]
		[InlineData(SysObjectType.ClrTrigger, GeneralSysObjectType.Trigger)]
		[InlineData(SysObjectType.InlineTableValueFunction, GeneralSysObjectType.Function)]
		[InlineData(SysObjectType.TableType, GeneralSysObjectType.Other)]
		public void GeneralType_GroupsTheSpecificTypes(SysObjectType type, GeneralSysObjectType expected)
		{
			Assert.Equal(expected, SysObjectTypeHelper.GeneralType(type));
		}

		[Fact]
		public void ValuesOutsideTheEnum_Throw()
		{
			// 999 is no member of SysObjectType, but the cast still compiles.
			var outside = (SysObjectType) 999;
			Assert.Throws<ArgumentOutOfRangeException>(() => SysObjectTypeHelper.GeneralType(outside));
			Assert.Throws<ArgumentOutOfRangeException>(() => SysObjectTypeHelper.FriendyNameForSqlType(outside));
			Assert.Throws<ArgumentOutOfRangeException>(() => SysObjectTypeHelper.ShouldDisplayTextForSqlType(outside));
		}
	}
}
