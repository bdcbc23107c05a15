using Xunit;
using ZalriLio.SIPFramework.Utils;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ExternalBrowserLauncherTests
	{
		[Fact]
		public void TryLaunch_ReportsFalse_WhenNothingCanOpenTheAddress()
		{
			// Mono here has no handler for addresses, so the launch fails; that failure is
			// reported, not thrown.
			Assert.False(ExternalBrowserLauncher.TryLaunch("https://example.com/"));
		}
	}
}
