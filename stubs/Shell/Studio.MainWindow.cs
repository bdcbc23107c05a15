// Stand-in: part of the plain stand-in for the SSMS shell (see README.md), not SSMS's own code.
using System.Linq;
using System.Windows.Forms;

namespace SqlWorkbench.Shell
{
	/// <summary>
	/// The main window as a person sees it: the main menu with the Tools menu and the visible
	/// toolbars, made from the command bars, above Object Explorer.
	/// </summary>
	public partial class Studio
	{
		/// <summary>
		/// Shows the main window and runs it until it is closed.
		/// </summary>
		public void Run()
		{
			var form = m_MainWindow.Form;
			StartPackages();
			foreach (var proxy in m_CommandBars)
			{
				var toolbar = (StudioCommandBar) InteropProxy.Unwrap(proxy);
				if (toolbar.Visible && !s_Menus.Contains(toolbar.Name))
				{
					var strip = new ToolStrip();
					AddItems(strip.Items, toolbar);
					form.Controls.Add(strip);
				}
			}
			var menu = new MenuStrip();
			AddItems(menu.Items, m_CommandBars["MenuBar"]);
			var tools = new ToolStripMenuItem("Tools");
			AddItems(tools.DropDownItems, m_CommandBars["Tools"]);
			menu.Items.Add(tools);
			form.MainMenuStrip = menu;
			form.Controls.Add(menu);
			Application.Run(form);
		}

		private static void AddItems(ToolStripItemCollection items, StudioCommandBar bar)
		{
			foreach (var proxy in bar.Controls)
			{
				var control = (StudioCommandBarControl) InteropProxy.Unwrap(proxy);
				if (control.BeginGroup)
					items.Add(new ToolStripSeparator());
				var popup = control as StudioCommandBarPopup;
				if (popup != null)
				{
					var submenu = new ToolStripMenuItem(control.Caption);
					AddItems(submenu.DropDownItems, popup.CommandBar);
					items.Add(submenu);
					continue;
				}
				var command = ((StudioCommandBarButton) control).Command;
				items.Add(control.Caption, null, delegate
				{
					object customIn = null, customOut = null;
					command.Raise(ref customIn, ref customOut);
				});
			}
		}
	}
}
