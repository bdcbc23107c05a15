/*
 * Checks that AverUtils.AverOK returns quietly for zero and, for a nonzero result, throws
 * InvalidOperationException whose message contains the given text.
 */
using System;
using Xunit;
using ZalriLio.SharedSSMS.Util;

namespace ZalriLio.SharedSSMS.Tests
{
	public class AverUtilsTests
	{
		[Fact]
		public void AverOK_PassesZeroAndFailsAnyOtherResult()
		{
			AverUtils.AverOK(0, "Could not add the command");

			// unchecked lets this hex value, above int.MaxValue, become a negative int.
			var error = Assert.Throws<InvalidOperationException>(() => AverUtils.AverOK(unchecked((int) 0x80004005), "Could not add the command"));
			Assert.Contains("Could not add the command", error.Message);
		}
	}
}
