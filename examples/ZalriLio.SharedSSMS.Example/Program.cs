using System;
using System.Windows.Forms;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SqlWorkbench.Shell;
using ZalriLio.Shared.Utils.Logging;
using ZalriLio.SharedSSMS.Commands;
using ZalriLio.SharedSSMS.ObjectExplorer;
using ZalriLio.SharedSSMS.QueryWindowContextMenu;

namespace ZalriLio.SharedSSMS.Example
{
	/// <summary>
	/// An add-in's part inside the SSMS stand-in: a Connect command on the Tools menu and the
	/// ZalriLio toolbar, and a New Query item on Object Explorer's context menu.
	/// </summary>
	public static class Program
	{
		private const string c_ProgID = "ZalriLio.SharedSSMS.Example";

		[STAThread]
		public static void Main()
		{
			var studio = new Studio();
			DTE2 dte = studio.Dte;
			studio.ObjectExplorer.ConnectToServer(new UIConnectionInfo { ServerName = "(local)", ServerType = ServerTypes.SqlServer });

			// The controller receives ShowErrors, which runs an action and shows any exception's
			// message titled with the ProgID, along with a factory that gives a NullLogger for
			// every type.
			var commands = new VsCommandController(c_ProgID, ShowErrors, type => new NullLogger());
			commands.RegisterCommand(new ConnectCommand(dte));
			// The command is registered before Initialize, and the menu builders come after it,
			// each adding the command by c_Name.
			commands.Initialize((Commands2) dte.Commands, studio.AddIn(c_ProgID, commands));
			var menus = new MenuBuilderFactory(dte, commands);
			menus.ToolsMenuBuilder().AddCommand(ConnectCommand.c_Name);
			menus.ZalriLioToolbarBuilder().AddCommand(ConnectCommand.c_Name);

			ObjectExplorerMenuManager.ExplorerMenuItems.Add(new NewQueryMenuItem(dte));
			// Hooked just before Run and unhooked once Run returns, so the handlers are in place
			// while the shell's message loop runs.
			ObjectExplorer.ObjectExplorer.HookUpEvents(dte);
			studio.Run();
			ObjectExplorer.ObjectExplorer.UnHookEvents();
		}

		private static void ShowErrors(Action action)
		{
			// Any exception is swallowed after its message is shown, so a failing action never
			// escapes to the caller.
			try
			{
				action();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message, c_ProgID);
			}
		}
	}
}
