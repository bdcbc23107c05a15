/*
 * Tests ReflectionUtils against private members and Memoizer against failing and repeated keys.
 * DerivedHost has only a private constructor and inherits private members from Host, so every call
 * has to reach non-public members declared on a base type.
 */
using System;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.Shared.Utils.Collections;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ReflectionUtilsTests
	{
		private class Host
		{
			/// <summary>
			/// Starts at 1, but the test overwrites it before relying on its value.
			/// </summary>
			private int m_Count = 1;

			private string Name { get; set; }

			private int Add(int amount)
			{
				m_Count += amount;
				return m_Count;
			}
		}

		private class DerivedHost : Host
		{
			/// <summary>
			/// Private, so Create has to find a non-public parameterless constructor.
			/// </summary>
			private DerivedHost()
			{
			}
		}

		[Fact]
		public void ReachesNonPublicMembersDeclaredOnBaseTypes()
		{
			var host = ReflectionUtils.Create<DerivedHost>(typeof(DerivedHost));

			ReflectionUtils.SetFieldValue(host, "m_Count", 2);
			// The field was set to 2, so Add(3) returns 2 + 3 = 5 and also leaves the field at 5.
			Assert.Equal(5, ReflectionUtils.CallMethod<DerivedHost, int, int>(host, "Add", 3));
			Assert.Equal(5, ReflectionUtils.GetFieldValue<DerivedHost, int>(host, "m_Count"));

			ReflectionUtils.SetPropertyValue(host, "Name", "Tables");
			Assert.Equal("Tables", ReflectionUtils.GetPropertyValue<DerivedHost, string>(host, "Name"));
		}

		[Fact]
		public void MissingMembers_Throw()
		{
			var host = ReflectionUtils.Create<DerivedHost>(typeof(DerivedHost));

			Assert.Throws<MissingFieldException>(() => ReflectionUtils.GetFieldValue<DerivedHost, int>(host, "m_Missing"));
			Assert.Throws<MissingMemberException>(() => ReflectionUtils.GetPropertyValue<DerivedHost, string>(host, "Missing"));
			// Add takes an int, so asking for a string parameter finds no matching method.
			Assert.Throws<MissingMemberException>(() => ReflectionUtils.CallMethod<DerivedHost, string, int>(host, "Add", "3"));
			// DerivedHost has no constructor taking an int.
			Assert.Throws<MissingMemberException>(() => ReflectionUtils.Create<int, DerivedHost>(typeof(DerivedHost), 1));
		}

		[Fact]
		public void GetType_FindsTypesOnlyInLoadedAssemblies()
		{
			Assert.Same(typeof(Studio), ReflectionUtils.GetType("SqlWorkbench.Interfaces", "SqlWorkbench.Shell.Studio"));

			// An assembly that is not loaded makes GetType fail, and the message names that
			// assembly.
			var error = Assert.Throws<InvalidOperationException>(() => ReflectionUtils.GetType("ZalriLio.NotLoaded", "ZalriLio.NotLoaded.Type"));
			Assert.Contains("ZalriLio.NotLoaded", error.Message);
		}

		[Fact]
		public void Memoizer_ComputesEachPairOnce_AndRetriesAfterAFailure()
		{
			var calls = 0;
			var fail = true;
			// Counts every computation and throws while fail is set, to show which keys were
			// computed and whether a failure gets cached.
			var memoizer = new Memoizer<Pair<string, string>, string>(delegate(Pair<string, string> pair)
			{
				calls++;
				if (fail)
					throw new InvalidOperationException();
				return pair.Left + "." + pair.Right;
			});

			// The failed computation is not stored, so the same key is computed again once fail is
			// cleared.
			Assert.Throws<InvalidOperationException>(() => memoizer.Get(new Pair<string, string>("dbo", "Orders")));
			fail = false;
			// Each Get passes a new Pair, so keys have to match by value. Two calls so far: the
			// failure and this success.
			Assert.Equal("dbo.Orders", memoizer.Get(new Pair<string, string>("dbo", "Orders")));
			Assert.Equal("dbo.Orders", memoizer.Get(new Pair<string, string>("dbo", "Orders")));
			Assert.Equal(2, calls);

			Assert.Equal("dbo.Customers", memoizer.Get(new Pair<string, string>("dbo", "Customers")));
			// The third Get was served from the cache; a new key costs one more computation,
			// bringing the count to 3.
			Assert.Equal(3, calls);
		}
	}
}
