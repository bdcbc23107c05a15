/*
 * Checks that a ParentWindow built from the studio's Dte reports the same window handle as the
 * shell's main window form.
 */
using SqlWorkbench.Shell;
using Xunit;

namespace ZalriLio.SharedSSMS.Tests
{
	public class ParentWindowTests
	{
		[Fact]
		public void ParentWindow_WrapsTheShellsMainWindow()
		{
			var studio = new Studio();

			var parent = new ParentWindow(studio.Dte);

			Assert.Equal(studio.MainWindow.Form.Handle, parent.Handle);
		}
	}
}
