using System;
using System.Collections.Generic;
using SqlWorkbench.Shell;
using Xunit;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.Tests
{
	public class VersionTests
	{
		/// <summary>
		/// Contracts for the factory: one with no implementation in this assembly and one with two.
		/// </summary>
		public interface IWithoutImplementation
		{
		}

		public interface IWithTwoImplementations
		{
		}

		public class FirstImplementation : IWithTwoImplementations
		{
		}

		public class SecondImplementation : IWithTwoImplementations
		{
		}

		public VersionTests()
		{
			// Loads the stand-in, which VersionUtils takes for SSMS 2008.
			GC.KeepAlive(typeof(Studio));
		}

		private static VersionSpecificObjectFactory FactoryFor(SsmsVersion version)
		{
			// Only the given version is mapped, so every other version has no assembly.
			return new VersionSpecificObjectFactory(new Dictionary<SsmsVersion, string> { { version, "ZalriLio.SharedSSMS.Tests" } });
		}

		[Fact]
		public void RunningSsmsVersion_IsSsms2008WithTheStandInLoaded()
		{
			Assert.Equal(SsmsVersion.Ssms2008, VersionUtils.RunningSsmsVersion);
		}

		[Fact]
		public void Factory_Throws_WithoutAnAssemblyForTheRunningVersion()
		{
			// Only 2008r2 is mapped while 2008 is running, and the message names the running
			// version.
			var error = Assert.Throws<ApplicationException>(() => FactoryFor(SsmsVersion.Ssms2008r2).Create<IWithoutImplementation>());
			Assert.Contains("No assembly provided for SSMS version Ssms2008", error.Message);
		}

		[Fact]
		public void Factory_Throws_UnlessExactlyOneTypeImplementsTheContract()
		{
			var factory = FactoryFor(SsmsVersion.Ssms2008);

			// No implementation and two implementations are both rejected, each with its own
			// message.
			var none = Assert.Throws<InvalidOperationException>(() => factory.Create<IWithoutImplementation>());
			Assert.StartsWith("No suitable candidate", none.Message);
			var several = Assert.Throws<InvalidOperationException>(() => factory.Create<IWithTwoImplementations>());
			Assert.StartsWith("Cannot choose between multiple", several.Message);
		}
	}
}
